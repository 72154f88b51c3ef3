/*
 * Drives the map scene from chosen saved values. It covers the first start, the payouts for a
 * completed or failed level and for time away, the connection check on collect, and scrolling.
 * StartWith and SaveQuitTime write PlayerPrefs before GameHost.Start, so the map reads them as it
 * starts. Pointer reads a level's map pointer by its 1-based number.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests
{
	/// <summary>A start after the first one, with these saved values.</summary>
	static LevelSelectionUImanager StartWith(params (string key, int value)[] prefs)
	{
		// Starts from a fresh state. firstTimeCompleted set to 1 marks this as a later start,
		// unlike the first-start test.
		Play.Fresh();
		PlayerPrefs.SetInt("firstTimeCompleted", 1);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		GameHost.Start();
		Engine.Step();
		return LevelSelectionUImanager.instance;
	}

	/// <summary>
	/// Stores a quit moment field by field under the off* keys. The test of time away builds its
	/// payout from these values.
	/// </summary>
	static void SaveQuitTime(DateTime t)
	{
		PlayerPrefs.SetInt("offYear", t.Year);
		PlayerPrefs.SetInt("offMonth", t.Month);
		PlayerPrefs.SetInt("offDay", t.Day);
		PlayerPrefs.SetInt("offHour", t.Hour);
		PlayerPrefs.SetInt("offMinute", t.Minute);
		PlayerPrefs.SetInt("offSecond", t.Second);
	}

	/// <summary>
	/// The pointers list is 0-based, so level 1 is element 0.
	/// </summary>
	static GpsPointerScript Pointer(int level) => LevelProgressionManager.instance.pointers[level - 1].GetComponent<GpsPointerScript>();

	[Fact]
	public void FirstStartFadesTheSplashUnlocksLevelOneAndLoadsIt()
	{
		Play.Start();
		LevelSelectionUImanager ui = LevelSelectionUImanager.instance;
		Assert.True(Pointer(1).isLocked);
		GameHost.Wait(1f);
		// Mid-fade at 1 s the splash alpha is between 0.3 and 0.7. By 2.5 s the splash is gone and
		// level 1 is unlocked.
		Assert.InRange(ui.splashScreen.color.a, 0.3f, 0.7f);
		GameHost.Wait(1.5f);
		Assert.False(ui.splashScreen.gameObject.activeSelf);
		Assert.True(ui.lsUIHolder.activeSelf);
		Assert.False(Pointer(1).isLocked);
		Assert.Equal("FirstScene", SceneManager.GetActiveScene().name);

		// 4.5 s more on the map, and Level1 loads on its own.
		GameHost.Wait(4.5f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		// "home" 1 opens the level in its home view, which takes the flag back to 0.
		Assert.True(UIManager.instance.mainScreenCanvas.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("home"));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("LC_Collect", 50)]
	[InlineData("LC_Collect2x", 100)]
	public void LevelCompleteBonusIsPaidOnceAndTheNextLevelLoads(string button, int paid)
	{
		// A completed level 2 with a bonus of 50: the plain collect pays 50 and the 2x collect
		// pays 100.
		LevelSelectionUImanager ui = StartWith(("isLevelComplete", 1), ("levelCompleteBonus", 50), ("currentLevel", 2), ("playingLevel", 2));
		Assert.True(ui.levelCompleteUI.activeSelf);
		Assert.Equal("$50", ui.lc_collect_text.text);
		Assert.Equal("$100", ui.lc_collect2x_text.text);
		GameHost.Wait(8f);
		// By 8 s the map marks level 1 done and unlocks level 2.
		Assert.True(Pointer(1).isCompleted);
		Assert.False(Pointer(2).isLocked);

		Assert.True(GameHost.Tap(button));
		// Paying clears both flags, so a second tap finds no button and returns false.
		Assert.Equal(paid, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("isLevelComplete"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelCompleteBonus"));
		Assert.False(GameHost.Tap(button));
		GameHost.Wait(8f);
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);

		// A reward video that finishes outside the collect panel pays nothing more.
		JCBridge.LaunchRewardVideoAd();   // a video asked for by another screen
		Assert.Equal(paid, PlayerPrefs.GetInt("money"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThirtyMinutesAwayPayThreeHundredOnce()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("firstTimeCompleted", 1);
		// 30 minutes away shows $300 and $600, which is 10 per minute.
		SaveQuitTime(DateTime.Now.AddMinutes(-30));
		GameHost.Start();
		Engine.Step();
		LevelSelectionUImanager ui = LevelSelectionUImanager.instance;
		Assert.Equal("$300", ui.oe_collect_text.text);
		Assert.Equal("$600", ui.oe_collect2x_text.text);

		GameHost.Wait(2f);
		// Collecting and then tapping the first pointer pays once: money stays at 300 and the
		// offline minutes go back to 0.
		GameHost.Tap("OE_Collect");
		GameHost.Wait(2f);
		GameHost.Tap("Pointer_1");
		Assert.Equal(300, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, OffTimeCalculator.instance.offlineMinutes);
		Assert.False(ui.offlineEarningsUI.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FromLevelFourACollectWithoutConnectionShowsTheAlertAndPaysNothing()
	{
		// A failed level 4 with a bonus of 20.
		LevelSelectionUImanager ui = StartWith(("isLevelFailed", 1), ("levelFailedBonus", 20), ("currentLevel", 4), ("playingLevel", 4));
		Assert.Equal("$20", ui.lf_collect_text.text);
		// Reloading scene 0 brings the map back without a fresh start.
		SceneManager.LoadScene(0);   // back on the map later in the session
		GameHost.Wait(2f);
		Application.internetReachability = NetworkReachability.NotReachable;

		// Neither button pays while the network is unreachable. The alert shows, and it has gone
		// 2.5 s later.
		GameHost.Tap("LF_Collect");
		GameHost.Tap("LF_Collect2x");
		Assert.NotNull(GameHost.Find("NoConnectionAlert"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		GameHost.Wait(2.5f);
		Assert.Null(GameHost.Find("NoConnectionAlert"));

		// Once the network is reachable, the plain collect pays the 20 and clears the failed flag.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GameHost.Tap("LF_Collect");
		Assert.Equal(20, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("isLevelFailed"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DragScrollsTheMapAndSpringsBackAndTheCurrentPointerCollects()
	{
		StartWith(("isLevelFailed", 1), ("levelFailedBonus", 20));
		GameHost.Wait(5.5f);   // the map takes its resting place at 4 s
		Transform world = LevelProgressionManager.instance.transform;
		float top = world.position.z;

		// A drag of 30 down moves the map 300, so each drag unit scrolls 10. On release it springs
		// back to the top within 1.5 s.
		GameHost.Drag(0, -30);
		Assert.Equal(top - 300f, world.position.z, 1);
		GameHost.Wait(1.5f);
		Assert.Equal(top, world.position.z, 1);
		// A drag of 30 up from the top leaves the map where it is.
		GameHost.Drag(0, 30);
		Assert.Equal(top, world.position.z, 1);
		GameHost.Wait(1.5f);   // an upward drag's release springs back too and ends the scrolling
		Assert.False(LevelSelectionScrollController.instance.scrolling);

		// Tapping the current pointer collects the failed bonus of 20.
		GameHost.Tap("Pointer_1");
		Assert.Equal(20, PlayerPrefs.GetInt("money"));
		Assert.Empty(Engine.Errors);
	}
}
