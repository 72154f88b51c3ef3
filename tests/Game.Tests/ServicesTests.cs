/*
 * Tests that play races through the host and check what reaches outside services: leaderboard
 * scores, achievement progress, analytics events and opened URLs. Each test sets up play through
 * the Levels and RaceTests helpers, reads results back through the Social API and PlayerPrefs, and
 * ends by asserting the engine logged no errors.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// The callback must run before LoadScores returns; otherwise the result stays null.
	/// </summary>
	static long[] Board()
	{
		long[] values = null;
		Social.LoadScores("best_score", scores => values = scores.Select(s => s.value).ToArray());
		return values;
	}

	static (string, double)[] Progress()
	{
		(string, double)[] progress = null;
		Social.LoadAchievements(all => progress = all.Select(a => (a.id, a.percentCompleted)).ToArray());
		return progress;
	}

	[Fact]
	public void BestScoreGoesToTheLeaderboardItsButtonShowsItAndEachRaceIsRecorded()
	{
		Levels.Race(1);
		RaceTests.RideToTheEnd();
		Assert.Equal(11, PlayerPrefs.GetInt("bestScore"));
		Assert.Equal(new long[] { 11 }, Board());

		Levels.WaitFor(() => GameHost.Find("LC_Collect") != null, 8f);
		GameHost.Tap("LC_Collect");
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level2", 10f);
		Engine.Step();
		Assert.True(GameHost.Tap("Leaderboard"));

		// The second race scores 2, below the stored best of 11, so the best score and the board
		// both keep 11.
		Assert.True(GameHost.Tap("Play"));
		GameHost.Wait(2f);
		GameHost.Touch("Coin1");
		GameHost.Touch("Barrier");
		Levels.WaitFor(() => UIManager.instance.gameOverScreen.activeSelf, 3f);
		Assert.Equal((2, 11), (ScoreManager.instance.finalScore, PlayerPrefs.GetInt("bestScore")));
		Assert.Equal(new long[] { 11 }, Board());
		Assert.Equal(new[] { "Start:Start_Level_1", "Complete:Completed_Level_1", "Start:Start_Level_2", "Fail:Failed_Level_2" }, GameAnalytics.Events);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Rows check that miles read 80 on loop 0 and 100 on loop 1. AchievementCount goes from 0 to 1
	/// with bronze, and from 4 back to 0 with diamond. The dragon image shows only when a crown is
	/// reported.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 0, 80, 0, null)]
	[InlineData(3, 1, 0, 100, 1, "crown_bronze")]
	[InlineData(3, 1, 4, 100, 0, "crown_diamond")]
	public void CompletedLevelsCountMilesDownAndEveryFourthReportsTheNextCrown(int level, int loop, int count, int miles, int nextCount, string crown)
	{
		// playingLevel adds LevelCount for each finished loop: level 3 on loop 1 becomes 3 +
		// LevelCount.
		Levels.Race(level, ("loopCount", loop), ("playingLevel", level + GameHost.LevelCount * loop), ("AchievementCount", count));
		RaceTests.RideToTheEnd();
		Assert.True(UIManager.instance.levelCompleteScreen.activeSelf);
		Assert.Equal((miles, nextCount), (PlayerPrefs.GetInt("MilesCount"), PlayerPrefs.GetInt("AchievementCount")));
		Assert.Equal(crown != null, UIManager.instance.DragonImgObj.activeSelf);
		Assert.Equal(crown == null ? new (string, double)[0] : new[] { (crown, 100.0) }, Progress());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RateUsOpensTheStorePage()
	{
		Levels.Open(1);
		Assert.True(GameHost.Tap("RateUs"));
		Assert.Equal(new[] { GameHost.Find("RateUs").GetComponent<RateUs_Invoke>().rateus_url }, Application.OpenedURLs);
		Assert.Empty(Engine.Errors);
	}
}
