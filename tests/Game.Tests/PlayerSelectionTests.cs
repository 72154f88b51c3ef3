// The player-selection scene: the list of characters, buying with coins or through the store,
// selecting, and the way back to the map.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerSelectionTests
{
	/// <summary>A later start with these coins (and one character bought) that opens the player selection from the map.</summary>
	static void Open(int money = 0, int unlocked = 0)
	{
		// A fresh state marked as a later start, with the given coins. When unlocked is above 0,
		// that character is saved as 3, the same value a coin purchase stores.
		Play.Fresh();
		PlayerPrefs.SetInt("firstTimeCompleted", 1);
		PlayerPrefs.SetInt("money", money);
		if (unlocked > 0) PlayerPrefs.SetInt("PlayerStats_" + unlocked, 3);
		GameHost.Start();
		Engine.Step();
		// Loads scene 1, then steps twice so its objects start and lay out their slots before a
		// test reads them.
		SceneManager.LoadScene(1);
		Engine.Step();
		Engine.Step();
	}

	static PlayerSelection Slot(int n) => GameObject.Find("Player_" + n).GetComponent<PlayerSelection>();
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	/// <summary>
	/// True only for an active object, because GameObject.Find skips inactive ones.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name) != null;

	[Fact]
	public void OpeningListsEveryCharacterWithPlayerOneSelected()
	{
		Open();
		Transform content = GameObject.Find("Content").transform;
		// Content holds one slot per character, in order from 1.
		Assert.Equal(Enumerable.Range(1, Characters.Count).Select(n => "Player_" + n), content.Cast<Transform>().Select(t => t.name));
		PlayerSelection first = Slot(1);
		// Slot 1 is selected by default, with the selected background and a scale of 1.2. Every
		// other slot shows as locked.
		Assert.Equal("BgSelected", first.playerBgImage.texture.name);
		Assert.True(first.playerBgImage.enabled);
		Assert.Equal(1.2f, first.transform.localScale.x, 3);
		Assert.Equal("Max", Text("Heading"));
		for (int n = 2; n <= Characters.Count; n++)
			Assert.Equal("BgLocked", Slot(n).playerBgImage.texture.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyingALockedCharacterWithCoins()
	{
		Open(100);
		// Tapping a locked character shows its name, its unlock mission and a price of 5. With
		// enough coins the purple price shows and the grey one is hidden.
		Assert.True(GameHost.Tap("Player_3/PlayerImage"));
		Assert.Equal("Zoe", Text("Heading"));
		Assert.Equal("To Unlock", Text("Description"));
		Assert.Equal(UnlockDiscription.GetUnlockDis(true, PlayerData.UnlockType.Jump_X_times, 5), Text("Mission"));
		Assert.Equal("5", Text("Price2"));
		Assert.False(Active("GreyPrice"));

		// Buying takes 5 from 100, saves the character as 3 and selects it, then shows the new
		// total, the particle and the sound.
		Assert.True(GameHost.Tap("PurplePrice"));
		Assert.Equal(95, PlayerPrefs.GetInt("money"));
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerStats_3"));
		Assert.Equal(3, PlayerPrefs.GetInt("selectedPlayer"));
		Assert.Equal("95", Text("TotalMoney"));
		Assert.True(Active("UnlockParticle"));
		Assert.Contains("UnlockSound", GameObject.Find("PlayerSelectionSound").GetComponent<AudioSource>().PlayedClips);
		Assert.Equal("BgSelected", Slot(3).playerBgImage.texture.name);
		Assert.False(Slot(1).playerBgImage.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TooFewCoinsBuysNothing()
	{
		Open(100);
		// A price of 500 against 100 coins shows only the grey button. Tapping it shows the note
		// about too few coins and changes nothing saved.
		GameHost.Tap("Player_12/PlayerImage");
		Assert.Equal("500", Text("Price"));
		Assert.False(Active("PurplePrice"));
		Assert.True(GameHost.Tap("GreyPrice"));
		Assert.True(Active("LessCoins"));
		Assert.False(Active("Locked"));
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.False(PlayerPrefs.HasKey("PlayerStats_12"));
		Assert.Equal(1, PlayerSelectionManager.GetSelectedPLayerNumber());
	}

	[Fact]
	public void APaidCharacterIsUnlockedAndSelectedAndUnlockAllUnlocksTheRest()
	{
		Open(0);
		// The two buttons are tapped, then MarkPaid(4) completes the purchase. Character 4 is
		// saved as 3 and selected, and the coins are untouched.
		GameHost.Tap("Player_4/PlayerImage");
		GameHost.Tap("UnlockNow");
		GameHost.Tap("UnlockAllButton");
		PurchaseManager.instance.MarkPaid(4);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerStats_4"));
		Assert.Equal(4, PlayerPrefs.GetInt("selectedPlayer"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));

		// MarkPaid(22) saves every other character as 2, keeps the scene open and hides the
		// unlock-all button.
		PurchaseManager.instance.MarkPaid(22);
		GameHost.Wait(0.1f);
		Assert.Equal("PlayerSelection", SceneManager.GetActiveScene().name);
		// Character 4 keeps its 3, so the check skips it.
		Assert.All(Enumerable.Range(2, Characters.Count - 1).Where(n => n != 4), n => Assert.Equal(2, PlayerPrefs.GetInt("PlayerStats_" + n)));
		Assert.False(Active("UnlockAllButton"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TappingAnUnlockedCharacterTwiceSelectsIt()
	{
		Open(unlocked: 2);
		GameHost.Tap("Player_2/PlayerImage");
		// The first tap on an unlocked slot only previews it, so selectedPlayer is still unset and
		// reads its default of 1.
		Assert.Equal(1, PlayerPrefs.GetInt("selectedPlayer", 1));
		// The second tap selects it: the background and scale move from slot 1 to slot 2.
		GameHost.Tap("Player_2/PlayerImage");
		Assert.Equal(2, PlayerPrefs.GetInt("selectedPlayer"));
		Assert.Equal("BgSelected", Slot(2).playerBgImage.texture.name);
		Assert.False(Slot(1).playerBgImage.enabled);
		Assert.Equal(1f, Slot(1).transform.localScale.x, 3);
		Assert.Equal(1.2f, Slot(2).transform.localScale.x, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheHomeButtonLoadsTheMapWithoutTheSplashAndGoesOnToTheLevel()
	{
		Open();
		// Home loads the map without its splash, and the map then goes on to Level1.
		GameHost.Tap("HomeButton");
		GameHost.Wait(0.1f);
		Assert.Equal("FirstScene", SceneManager.GetActiveScene().name);
		Assert.False(LevelSelectionUImanager.instance.splashScreen.gameObject.activeSelf);
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level1");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheNextRaceRidesTheSelectedCharacterAndMarksANewOnePlayed()
	{
		Open();
		GameHost.Tap("UnlockAllButton");
		PurchaseManager.instance.MarkPaid(22);
		GameHost.Wait(0.1f);
		GameHost.Tap("Player_5/SelectButton");
		// Selecting an unlocked character stores it. Its stat stays 2, and when another character
		// is selected, slot 5 shows the new background.
		Assert.Equal(5, PlayerPrefs.GetInt("selectedPlayer"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerStats_5"));
		GameHost.Tap("Player_6/SelectButton");
		Assert.Equal("BgNew", Slot(5).playerBgImage.texture.name);
		GameHost.Tap("Player_5/SelectButton");

		GameHost.Tap("BackButton");
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level1");
		Engine.Step();
		// The level builds only the selected character's bike under Character.
		Assert.Equal(new[] { "Bike_Mia(Clone)" }, GameHost.Find("Character").transform.Cast<Transform>().Select(t => t.name).Where(n => n.StartsWith("Bike_")));
		// The stat stays 2 until Play starts the race, which saves it as 3.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerStats_5"));
		GameHost.Tap("Play");
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerStats_5"));
		Assert.Empty(Engine.Errors);
	}
}
