/*
 * Rides ordinary levels and checks movement and steering, coins and the multiplier, energy,
 * completion, crashes, pause and home, the collect payouts and the wrap after the last level.
 * RideToTheEnd is the shared driver and is internal, so other test classes can reuse it. At each
 * wait step it rams any rival the rider has reached and touches the next coin once the rider nears
 * it. It stops when the complete screen or the game-over screen shows. Saved PlayerPrefs values
 * and analytics events are checked after each outcome.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests
{
	/// <summary>Rides on, taking each coin and ramming each rival as the rider reaches it, until the race is over.</summary>
	internal static void RideToTheEnd()
	{
		// Coins are numbered from 1 and taken in order, at most one per step.
		int next = 1;
		Levels.WaitFor(() =>
		{
			Rivals.RamReached();
			// Coin n is touched once the rider's z passes n * CoinGap - 20, and never beyond
			// CoinCount.
			if (next <= LevelScene.CoinCount && Levels.Rider.position.z > next * LevelScene.CoinGap - 20)
				Assert.True(GameHost.Touch("Coin" + next++));
			// Stops on either screen, so a crash also ends the ride; the wait lasts at most 40 s.
			return UIManager.instance.levelCompleteScreen.activeSelf || UIManager.instance.gameOverScreen.activeSelf;
		}, 40f);
	}

	static float EnergyBar => GameHost.Find("EnergyFill").transform.localScale.x;

	[Fact]
	public void RiderRidesForwardSteersWithinTheRoadAndFillsTheLevelBar()
	{
		Levels.Race(1);
		float z = Levels.Rider.position.z;
		GameHost.Wait(1f);
		// The rider moves 50 to 200 units forward in the first second.
		Assert.InRange(Levels.Rider.position.z - z, 50f, 200f);
		Assert.Equal(("01", "02"), (Levels.Text("CurrentLevel"), Levels.Text("NextLevel")));
		// The level bar shows distance covered over the level's distance, to two decimals.
		Assert.Equal(MovementController.instance.distanceCovered / LevelScene.Distance, LevelBarScript.instance.slider.fillAmount, 2);

		// Five drags of 30 move the rider 1.5 to 3 units right. Thirty more of 75 stop it at 12 to
		// 13.5.
		for (int i = 0; i < 5; i++) Assert.True(GameHost.Drag(30, 0));
		Assert.InRange(Levels.Rider.position.x, 1.5f, 3f);
		for (int i = 0; i < 30; i++) GameHost.Drag(75, 0);
		Assert.InRange(Levels.Rider.position.x, 12f, 13.5f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CoinsScoreByLevelAndMultiplierWhichFallsBackAfterFiveSeconds()
	{
		Levels.Race(1);
		// At level 1 the first coin pays $1 and fills the multiplier bar to 0.6. The second coin
		// raises the multiplier to x2, so the score reads 1 + 2 = 3.
		Assert.True(GameHost.Touch("Coin1"));
		Assert.Equal("$1", GameHost.Find("Bonus(Clone)").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(0.6f, UIManager.instance.multiplierFillBar.fillAmount, 3);
		Assert.True(GameHost.Touch("Coin2"));
		Assert.Equal("x2", Levels.Text("Multiplier"));
		GameHost.Wait(1.5f);
		Assert.Equal("3", Levels.Text("Score"));

		GameHost.Wait(4f);
		// After 5.5 s the multiplier has fallen back to 1. Sixteen touches of the same coin raise
		// it to 7.
		Assert.Equal(1, ScoreManager.instance.multiplier);
		for (int i = 0; i < 16; i++) GameHost.Touch("Coin3");
		Assert.Equal(7, ScoreManager.instance.multiplier);
		Assert.Equal("x7", Levels.Text("Multiplier"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StayingInACoinsTriggerDoesNotKillTheRider()
	{
		Levels.Race(1);
		Assert.True(GameHost.Touch("Coin1"));
		// Staying inside the coin's trigger for a second neither kills the rider nor ends the
		// game.
		GameHost.Wait(1f);
		Assert.False(MovementController.instance.isDead);
		Assert.False(GameManager.instance.gameOverFlag);
	}

	[Fact]
	public void EnergyDrainsOnTheGroundACoinRefillsItAndRunningOutEndsTheRace()
	{
		Levels.Race(1);
		GameHost.Wait(2f);
		// Two seconds on the ground drain the bar to 0.4–0.7, and a coin refills it to at least
		// 0.95.
		Assert.InRange(EnergyBar, 0.4f, 0.7f);
		Assert.True(GameHost.Touch("Coin1"));
		GameHost.Wait(0.1f);
		Assert.InRange(EnergyBar, 0.95f, 1f);

		// Ramming rivals but taking no coins, the energy runs out within 11 s, which ends the game
		// and saves the failed flag.
		Levels.WaitFor(() => { Rivals.RamReached(); return EnergyLevel.energyTimeOut; }, 11f);
		Assert.True(GameManager.instance.gameOverFlag);
		Assert.Equal(1, PlayerPrefs.GetInt("isLevelFailed"));
		Levels.WaitFor(() => UIManager.instance.gameOverScreen.activeSelf, 4f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PassingTheLevelDistanceCompletesTheLevelAndOpensTheMapWithItsBonus()
	{
		Levels.Race(1);
		RideToTheEnd();
		Assert.True(UIManager.instance.levelCompleteScreen.activeSelf);
		// Level 1 pays 11, shown doubled as 22. It is saved as both the bonus and the best score,
		// and the current and playing levels move on to 2.
		Assert.Equal("$11", Levels.Text("LevelScore"));
		Assert.Equal("$11", Levels.Text("LevelEarned"));
		Assert.Equal("$22", Levels.Text("LevelEarned2x"));
		Assert.Equal(new[] { 2, 2, 1, 11, 11 }, new[] { "currentLevel", "playingLevel", "isLevelComplete", "levelCompleteBonus", "bestScore" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Contains("Complete:Completed_Level_1", GameAnalytics.Events);
		Assert.Equal(1, GameStatistics.Five_Levels_Passed);
		// The energy no longer drains once the level is complete.
		float energy = EnergyBar;
		GameHost.Wait(0.5f);
		Assert.Equal(energy, EnergyBar);

		// The map fades in with the earnings and 100, then offers the level-complete collect.
		Levels.WaitFor(() => LevelSelectionUImanager.instance.isFaded, 2f);
		Assert.Equal("$11", LevelSelectionUImanager.instance.earnedAmountText.text);
		Assert.Equal("100 ", LevelSelectionUImanager.instance.percentageText.text);
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "FirstScene", 2f);
		Levels.WaitFor(() => LevelSelectionUImanager.instance.levelCompleteUI.activeSelf, 5f);
		Assert.Equal("$11", LevelSelectionUImanager.instance.lc_collect_text.text);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("Barrier")]
	[InlineData("Gap")]
	public void TouchingADeadlyObjectCrashesTheRiderAndOpensTheMapWithTheFailedBonus(string obstacle)
	{
		// Level 2 with one coin gives a score of 2 and a failed bonus of 2.
		Levels.Race(2);
		Assert.True(GameHost.Touch("Coin1"));
		Assert.True(GameHost.Touch(obstacle));
		Assert.True(MovementController.instance.isDead);
		Levels.WaitFor(() => UIManager.instance.gameOverScreen.activeSelf, 3f);
		Assert.Equal("$2", Levels.Text("GameOverScore"));
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("isLevelFailed"), PlayerPrefs.GetInt("levelFailedBonus")));
		Assert.Contains("Fail:Failed_Level_2", GameAnalytics.Events);
		// One death, and one obstacle hit for the barrier however many frames the crash lasts.
		Assert.Equal((1, obstacle == "Barrier" ? 1 : 0), (GameStatistics.Die_X_Times, GameStatistics.Hit_Obstacles_X_Times));

		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "FirstScene", 3f);
		Levels.WaitFor(() => LevelSelectionUImanager.instance.levelFailedUI.activeSelf, 5f);
		Assert.Equal("$2", LevelSelectionUImanager.instance.lf_collect_text.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseStopsTimeAndMusicHomeAndRestartReloadTheLevel()
	{
		Levels.Race(1);
		// Pause stops time and the music, and the rider holds its position through a wait.
		Assert.True(GameHost.Tap("Pause"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(SoundManager.instance.musicAudio.isPlaying);
		Assert.True(Levels.Active("PauseScreen"));
		float z = Levels.Rider.position.z;
		GameHost.Wait(1f);
		Assert.Equal(z, Levels.Rider.position.z);

		// Continue restores both, and the rider moves more than 20 units in 0.5 s.
		Assert.True(GameHost.Tap("Continue"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(SoundManager.instance.musicAudio.isPlaying);
		GameHost.Wait(0.5f);
		Assert.True(Levels.Rider.position.z > z + 20);

		GameHost.Tap("Pause");
		// Home from the pause shows the main screen and clears gameStarted. Later, Restart reloads
		// Level1 straight into the game canvas.
		Assert.True(GameHost.Tap("Home"));
		Engine.Step();
		Assert.True(Levels.Active("MainScreenCanvas"));
		Assert.False(GlobalValues.gameStarted);

		GameHost.Tap("Play");
		GameHost.Wait(2f);
		Assert.True(GameHost.Tap("Pause"));
		Assert.True(GameHost.Tap("Restart"));
		GameHost.Wait(0.5f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.True(Levels.Active("GamePlayCanvas"));
		Assert.True(GlobalValues.gameStarted);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASecondStartFromHomeBoostsAgainAndEasesThePitchBack()
	{
		Levels.Race(1);
		// Waits for the pitch of the first start to settle at 1 before going home.
		Levels.WaitFor(() => { Rivals.RamReached(); return SoundManager.instance.musicAudio.pitch == 1f; }, 2f);
		SceneViewManager.instance.switchToHome();
		Engine.Step();
		Assert.True(GameHost.Tap("Play"));
		GameHost.Wait(1f);
		Assert.False(SceneViewManager.isplayerReachedFlashPoint);
		// A second start clears the flash-point flag and sets the pitch to 1.51 again. By 2.2 s it
		// has eased to between 1 and 1.4.
		Assert.Equal(1.51f, SoundManager.instance.musicAudio.pitch);
		GameHost.Wait(1.2f);
		Assert.InRange(SoundManager.instance.musicAudio.pitch, 1f, 1.4f);
	}

	[Theory]
	[InlineData(false, "LevelCollect", 1)]
	[InlineData(false, "LevelCollect2x", 2)]
	[InlineData(true, "GameOverCollect", 1)]
	[InlineData(true, "GameOverCollect2x", 2)]
	public void CollectCreditsTheScoreOnceDoubledForAVideo(bool crash, string button, int factor)
	{
		// Level 1 with 100 coins saved. In the crash case, two coins are taken and then the
		// barrier is hit, so the game-over screen opens.
		Levels.Race(1, ("money", 100));
		if (crash)
		{
			GameHost.Touch("Coin1");
			GameHost.Touch("Coin2");
			GameHost.Touch("Barrier");
		}
		RideToTheEnd();
		int score = ScoreManager.instance.finalScore;
		Assert.True(score > 0);
		// The first tap must land and the second is ignored, so money grows once by factor times
		// the final score. For example, a final score of 3 doubled gives 100 + 6 = 106.
		Assert.True(GameHost.Tap(button));
		GameHost.Tap(button);
		Assert.Equal(100 + factor * score, PlayerPrefs.GetInt("money"));
		Assert.Equal(factor * score, GameStatistics.Earn_Money_X_Times);
	}

	[Fact]
	public void AfterTheLastLevelTheNextLoopStartsAtLevelOneAndCountsOn()
	{
		// Starts the last level with playingLevel saved at that level.
		Levels.Race(GameHost.LevelCount, ("playingLevel", GameHost.LevelCount));
		RideToTheEnd();
		Assert.True(UIManager.instance.levelCompleteScreen.activeSelf);
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "FirstScene", 2f);
		// Completing the last level starts loop 1 at level 1, while playingLevel counts on to 6.
		Assert.Equal((1, 1, 6), (PlayerPrefs.GetInt("loopCount"), PlayerPrefs.GetInt("currentLevel"), PlayerPrefs.GetInt("playingLevel")));

		Levels.WaitFor(() => GameHost.Find("LC_Collect") != null, 5f);
		// Collecting loads Level1 in loop 1.
		Assert.True(GameHost.Tap("LC_Collect"));
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level1", 10f);
		Engine.Step();
		Assert.Equal(1, LevelManager.instance.loopCount);
		Assert.True(GameHost.Tap("Play"));
		Assert.Equal(("06", "07"), (Levels.Text("CurrentLevel"), Levels.Text("NextLevel")));
		Assert.True(GameHost.Touch("Coin1"));
		// The bar shows 06 and 07, and a coin pays $6, so the pay follows the playing level rather
		// than the scene.
		Assert.Equal("$6", GameHost.Find("Bonus(Clone)").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Empty(Engine.Errors);
	}
}
