using System;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Opens a level the way the game does: scene 0 starts and loads "Level" + currentLevel in its home view.</summary>
static class Levels
{
	public static void Open(int level, params (string key, int value)[] prefs)
	{
		Play.Fresh();
		GameAnalytics.Events.Clear();
		PlayerPrefs.SetInt("currentLevel", level);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		GameHost.Start();
		// The home scene loads "Level" plus the number, so for level 1 the wait ends once Level1
		// is the active scene; the extra step lets that scene run one frame before the test reads
		// it.
		WaitFor(() => SceneManager.GetActiveScene().name == "Level" + level);
		Engine.Step();
	}

	/// <summary>Loads the level again in its home view, as the map does.</summary>
	public static void Reopen()
	{
		PlayerPrefs.SetInt("home", 1);
		Engine.LoadNow(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
		Engine.Step();
	}

	/// <summary>Opens the level and presses play; the start boost is over when this returns.</summary>
	public static void Race(int level, params (string key, int value)[] prefs)
	{
		Open(level, prefs);
		Assert.True(GameHost.Tap("Play"));
		GameHost.Wait(2f);
	}

	/// <summary>Runs frames until the condition holds (at most the given game time).</summary>
	public static void WaitFor(Func<bool> done, float seconds = 20f)
	{
		// The limit is measured on Time.realtimeSinceStartup, which in the stubs grows by a fixed
		// 1/60 s per advanced frame, so 20 s allows about 1200 frames; the final assert fails the
		// test if the condition never held.
		float end = Time.realtimeSinceStartup + seconds;
		while (!done() && Time.realtimeSinceStartup < end) Engine.Step();
		Assert.True(done());
	}

	public static string Text(string name) => GameHost.Find(name).GetComponent<Text>().text;
	public static bool Active(string name) => GameHost.Find(name) != null;
	public static Transform Rider => GameHost.Rider.transform;
}

public class LevelTests
{
	static string[] Labels(params string[] names) => names.Select(Levels.Text).ToArray();

	[Fact]
	public void HomeViewShowsMoneyAndUpgradesOverTheDemoRide()
	{
		Levels.Open(1, ("money", 75));
		Assert.True(Levels.Active("MainScreenCanvas"));
		Assert.False(Levels.Active("GamePlayCanvas"));
		Assert.Equal("$75", Levels.Text("Money"));
		Assert.Equal(new[] { "1", "120 mph", "$10" }, Labels("TopSpeedLevel", "TopSpeedValue", "TopSpeedCost"));
		Assert.Equal(new[] { "1", "6.0 Gs", "$10" }, Labels("BoostLevel", "BoostValue", "BoostCost"));
		Assert.Equal(new[] { "1", "$600/hr", "$10" }, Labels("EarningsLevel", "EarningsValue", "EarningsCost"));

		// Both bounds start at 0, so the demo ride must carry the rider more than 10 units to each
		// side of the origin within 300 frames.
		float left = 0, right = 0;
		for (int i = 0; i < 300; i++)
		{
			Engine.Step();
			left = Math.Min(left, Levels.Rider.position.x);
			right = Math.Max(right, Levels.Rider.position.x);
		}
		Assert.True(left < -10 && right > 10, left + " .. " + right);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpgradesAreBoughtWithMoneyAndRemembered()
	{
		// Each first upgrade costs 10: one purchase leaves 490, and all three leave 470. The speed
		// upgrade moves to level 2 at 140 mph, with its next cost at 210.
		Levels.Open(1, ("money", 500));
		Assert.True(GameHost.Tap("BuySpeed"));
		Assert.Equal(490, PlayerPrefs.GetInt("money"));
		Assert.Equal("$490", Levels.Text("Money"));
		Assert.True(GameHost.Tap("BuyBoost"));
		Assert.True(GameHost.Tap("BuyEarnings"));
		Assert.Equal(470, PlayerPrefs.GetInt("money"));
		Assert.Equal((2, 140, 210), (PlayerPrefs.GetInt("topSpeedLevel"), PlayerPrefs.GetInt("topSpeedCurrentValue"), PlayerPrefs.GetInt("topSpeedCost")));

		// Reloading shows the purchases were saved, because the rebuilt labels read level 2 and a
		// cost of 210 for each upgrade.
		Levels.Reopen();
		Assert.Equal("$470", Levels.Text("Money"));
		Assert.Equal(new[] { "2", "140 mph", "$210" }, Labels("TopSpeedLevel", "TopSpeedValue", "TopSpeedCost"));
		Assert.Equal(new[] { "2", "16.0 Gs", "$210" }, Labels("BoostLevel", "BoostValue", "BoostCost"));
		Assert.Equal(new[] { "2", "$650/hr", "$210" }, Labels("EarningsLevel", "EarningsValue", "EarningsCost"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachMenuButtonShowsItsScreenWithTheActiveSprite()
	{
		Levels.Open(1);
		FirstScreenManager menu = FirstScreenManager.instance;
		// For each tap on MenuButton1 to MenuButton4, exactly one screen is active, and the Image
		// on that screen's parent shows the active sprite while the other three show the inactive
		// one.
		for (int chosen = 0; chosen < 4; chosen++)
		{
			Assert.True(GameHost.Tap("MenuButton" + (chosen + 1)));
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(i == chosen, menu.menuScreens[i].gameObject.activeSelf);
				Sprite expected = i == chosen ? menu.activeMenuButtons[i] : menu.inActiveMenuButtons[i];
				Assert.Same(expected, menu.menuScreens[i].transform.parent.GetComponent<Image>().sprite);
			}
		}
	}

	[Fact]
	public void PlayStoresTheTypedNameForTheNamePlate()
	{
		Levels.Open(1);
		Assert.True(GameHost.Tap("Play"));
		// With nothing typed, Play saves the default name "You".
		Assert.Equal("You", PlayerPrefs.GetString("PlayerName"));

		Levels.Reopen();
		GameHost.Find("NameField").GetComponent<InputField>().text = "Alexander";
		Assert.True(GameHost.Tap("Play"));
		Assert.Equal("Alexander", PlayerPrefs.GetString("PlayerName"));
		// The rank list keeps the first six letters plus three dots, so "Alexander" becomes
		// "Alexan..." in the slot indexed by LevelScene.RivalCount.
		Assert.Equal("Alexan...", RankPalletsManager.instance.namesAsPerPositions[LevelScene.RivalCount]);

		Levels.Reopen();
		Assert.Equal("Alexander", PlayerFacialExpressions.instance.playerNameText.text);
		Assert.Equal("5th.", PlayerFacialExpressions.instance.playerPosText.text);
	}

	[Fact]
	public void PlayBoostsTheRiderTowardTheFlashPointAndStartsTheRace()
	{
		Levels.Open(1);
		Assert.True(GameHost.Tap("Play"));
		Assert.True(Levels.Active("GamePlayCanvas"));
		Assert.False(Levels.Active("MainScreenCanvas"));
		Assert.Contains("Start:Start_Level_1", GameAnalytics.Events);
		GameHost.Wait(0.5f);
		// Half a second after Play, the start boost still raises the music pitch to 1.51, and the
		// rider is between z = 10 and the flash point.
		Assert.Equal(1.51f, SoundManager.instance.musicAudio.pitch);
		Assert.False(Levels.Active("Pause"));
		Assert.InRange(Levels.Rider.position.z, 10f, LevelScene.FlashPoint.position.z);

		GameHost.Wait(2f);
		// By 2.5 s the rider has reached the flash point and the pause button is shown; 3 s later
		// the music is back at normal pitch.
		Assert.True(Levels.Active("Pause"));
		Assert.True(SceneViewManager.isplayerReachedFlashPoint);
		Assert.True(Levels.Rider.position.z > LevelScene.FlashPoint.position.z - 10f);
		GameHost.Wait(3f);
		Assert.Equal(1f, SoundManager.instance.musicAudio.pitch);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayerSelectButtonOpensPlayerSelection()
	{
		Levels.Open(1);
		Assert.True(GameHost.Tap("PlayerSelect"));
		// Player selection is the scene at build index 1.
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}
}
