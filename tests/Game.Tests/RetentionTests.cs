/*
 * Covers the return-to-play features: the consecutive-day streak kept in PlayerPrefs, the day
 * notice, streak and money unlocks, and the daily reward panel. Most tests use StartOn to seed a
 * returning player's prefs. They advance simulated time with GameHost.Wait, then read prefs and UI
 * text by object name. ReturnToMap reloads scene 0 to act out coming back to the map in the same
 * session, which is how the tests show that alerts and rewards do not repeat. Nearly every test
 * ends by asserting that Engine.Errors stayed empty.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RetentionTests
{
	/// <summary>A start after the first one, the streak begun on that date with that many days.</summary>
	static void StartOn(DateTime streakStart, int streak, params (string key, int value)[] prefs)
	{
		// Prefs are written after Play.Fresh and before GameHost.Start, so the started game reads
		// exactly this seeded state.
		Play.Fresh();
		PlayerPrefs.SetInt("firstTimeCompleted", 1);
		// Convert.ToString writes the date in the current culture's format, and the first test
		// reads it back with Convert.ToDateTime, so both sides depend on the same culture.
		PlayerPrefs.SetString("PreviousDateTime", Convert.ToString(streakStart));
		PlayerPrefs.SetInt("consecutiveDay", streak);
		// Extra pairs are written after the streak keys, so a pair naming consecutiveDay would
		// override the streak argument.
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		GameHost.Start();
	}

	/// <summary>
	/// The ?. gives null when no object has that name; a found object with no Text component would
	/// fail instead.
	/// </summary>
	static string TextOf(string name) => GameHost.Find(name)?.GetComponent<Text>().text;

	/// <summary>Back on the map later in the session.</summary>
	static void ReturnToMap()
	{
		// Build index 0 is the map scene; the 1.5 s wait lets its start-up run before the caller
		// asserts.
		SceneManager.LoadScene(0);
		GameHost.Wait(1.5f);
	}

	[Fact]
	public void FirstStartIsDayOneAndSavesTheDate()
	{
		// No prefs are seeded here, so this is a very first start: the saved date must be today
		// and the streak 1.
		Play.Start();
		GameHost.Wait(1.5f);
		Assert.Equal(DateTime.Today, Convert.ToDateTime(PlayerPrefs.GetString("PreviousDateTime")).Date);
		Assert.Equal(1, PlayerPresfManager.Prefs_ConsecutiveDay);
		Assert.Equal("1st Consecutive Day...", TextOf("NotificationText"));
	}

	[Fact]
	public void NextDayRaisesTheStreakAndTheDayNoticeSlidesInAndOut()
	{
		// A streak of 1 begun yesterday becomes 2 after 2.2 s. The notice panel then sits at y 0
		// (checked to one decimal), and 2 s later the Notification object is gone.
		StartOn(DateTime.Now.AddDays(-1), 1);
		GameHost.Wait(2.2f);
		Assert.Equal(2, PlayerPrefs.GetInt("consecutiveDay"));
		Assert.Equal("2nd Consecutive Day...", TextOf("NotificationText"));
		Assert.Equal("2", TextOf("NotificationDayText"));
		Assert.Equal(0f, LaunchNotification.instance.notificationRectTransform.localPosition.y, 1);
		GameHost.Wait(2f);
		Assert.Null(GameHost.Find("Notification"));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(0, 1, 2, 2)]   // second day of a streak, started again: left as it is
	[InlineData(0, 3, 2, 1)]   // a day missed: back to 1
	[InlineData(1, 1, 1, 1)]   // a month and a day ago, the same day number as yesterday: back to 1
	public void StreakCountsCalendarDates(int monthsBack, int daysBack, int streak, int expected)
	{
		// m grows from monthsBack until the date m months ago has today's day number, because
		// AddMonths clamps to short months. For example, if today is the 31st and last month has
		// 30 days, AddMonths(-1) gives the 30th, so m becomes 2 and the date lands on the 31st two
		// months back.
		int m = monthsBack;
		while (DateTime.Now.AddMonths(-m).Day != DateTime.Now.Day) m++;
		StartOn(DateTime.Now.AddMonths(-m).AddDays(-daysBack), streak);
		GameHost.Wait(1.5f);
		Assert.Equal(expected, PlayerPrefs.GetInt("consecutiveDay"));
	}

	[Fact]
	public void StreakUnlockShowsItsAlertOnceAndTheDailyRewardFollows()
	{
		// Yesterday's streak of 1 becomes 2, which meets the two-day goal. The unlocked model is
		// cloned onto the Notification layer, and PlayerStats_2 is stored as 2.
		StartOn(DateTime.Now.AddDays(-1), 1);
		GameHost.Wait(1.5f);
		Assert.Equal("Leo", TextOf("UnlockName"));
		Assert.Equal("Play 2 Consecutive days", TextOf("UnlockMission"));
		GameObject model = GameHost.Find("PlayerData_2(Clone)");
		Assert.Equal(LayerMask.NameToLayer("Notification"), model.layer);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerStats_2"));

		GameHost.Wait(2f);   // the level starts from the map at 3 s and closes the alert
		Assert.Null(GameHost.Find("UnlockAlert"));
		GameHost.Wait(4f);
		// After the level has run, a return to the map must not bring the alert back, while the
		// daily reward panel is found there.
		ReturnToMap();
		Assert.Null(GameHost.Find("UnlockAlert"));
		Assert.NotNull(GameHost.Find("DailyRewardPanel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TodaysRewardIsClaimedOnce()
	{
		// On a first start the reward panel is not present at 7 s; it is looked for again after a
		// map return.
		Play.Start();
		GameHost.Wait(7f);
		Assert.Null(GameHost.Find("DailyRewardPanel"));
		ReturnToMap();
		Transform days = GameHost.Find("Days").transform;
		// The panel has seven day slots, the first worth +10 and the last +130.
		Assert.Equal(7, days.childCount);
		Assert.Equal("+10", days.GetChild(0).Find("RewardText").GetComponent<Text>().text);
		Assert.Equal("+130", days.GetChild(6).Find("RewardText").GetComponent<Text>().text);

		// Claim is tapped twice in a row, yet money ends at 10, so the second tap pays nothing.
		GameHost.Tap("Claim");
		GameHost.Tap("Claim");
		GameHost.Wait(2.2f);
		Assert.Equal(10, PlayerPrefs.GetInt("money"));
		// The claim stores receivedRewardDayNum 1, and after 2.2 s the panel's x scale has shrunk
		// to 0 (to two decimals).
		Assert.Equal(1, PlayerPrefs.GetInt("receivedRewardDayNum"));
		Assert.Equal(0f, GameHost.Find("DailyRewardPanel").transform.localScale.x, 2);
		// Two more map returns find no panel and no extra money, so the claim holds across scene
		// reloads on the same day.
		ReturnToMap();
		ReturnToMap();
		Assert.Null(GameHost.Find("DailyRewardPanel"));
		Assert.Equal(10, PlayerPrefs.GetInt("money"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoneyCounterUnlocksACharacterDuringPlayAndIsSavedOnQuit()
	{
		// A completed level with a 600 bonus waits to be collected. Collecting it passes the 500
		// coins named in the notice and unlocks PlayerData_12 while the game runs.
		StartOn(DateTime.Now, 1, ("isLevelComplete", 1), ("levelCompleteBonus", 600), ("currentLevel", 2), ("playingLevel", 2));
		GameHost.Wait(2f);
		GameHost.Tap("LC_Collect");
		GameHost.Wait(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerStats_12"));
		Assert.Equal("Earn 500 Coins", TextOf("NotificationText"));
		Assert.Equal(LayerMask.NameToLayer("Notification"), GameHost.Find("PlayerData_12(Clone)").layer);

		// The 600 is read after GameHost.Quit, the point at which the counter is expected to be in
		// PlayerPrefs.
		GameHost.Quit();
		Assert.Equal(600, PlayerPrefs.GetInt("Earn_Money_X_Times"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnUnlockAfterAMapVisitWithNoneQueuedShowsItsAlertOnTheNextVisit()
	{
		StartOn(DateTime.Now, 1, ("isLevelComplete", 1), ("levelCompleteBonus", 600), ("currentLevel", 2), ("playingLevel", 2));
		GameHost.Wait(2.5f);   // the map's background clip ends with no unlock queued
		GameHost.Tap("LC_Collect");
		GameHost.Wait(1.5f);
		// No alert was queued when the clip ended, so it shows on this later map visit, and by
		// then PlayerStats_12 has moved from 1 to 2.
		ReturnToMap();
		GameHost.Wait(1f);
		Assert.Equal("Bob", TextOf("UnlockName"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerStats_12"));
	}

	[Fact]
	public void RammingARivalCountsAndUnlocksItsCharacterDuringTheRace()
	{
		// The count starts at 9, so a single ram brings it to the 10 in the notice and unlocks
		// PlayerData_7.
		Levels.Race(2, ("Hit_Opponents_X_Times", 9));
		Rivals.Reach("Coin3");
		Rivals.Reach("RollOn1");
		GameHost.Wait(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerStats_7"));
		Assert.Equal("Hit 10 Opponents ", TextOf("NotificationText"));
		Assert.Equal("Ivy", GameHost.Find("PlayerData_7(Clone)").GetComponent<PlayerData>().playerName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayerButtonShowsTheSelectedCharacterAndCountsTheNewOnes()
	{
		Levels.Open(1, ("selectedPlayer", 3), ("PlayerStats_2", 0), ("PlayerStats_3", 2), ("PlayerStats_4", 3), ("PlayerStats_12", 1));
		Assert.Equal(("3", "3"), (TextOf("NewCharacters"), TextOf("NewPlayers")));
		// For selectedPlayer 3 the button shows the texture of players[2], one index lower.
		Assert.Same(PlayerList.instance.players[2].characterTexture, GameHost.Find("PlayerSelect").GetComponent<RawImage>().texture);
		Assert.Empty(Engine.Errors);
	}
}
