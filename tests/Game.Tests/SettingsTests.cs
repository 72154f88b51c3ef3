/*
 * Drives the game through GameHost, Levels and Engine to check the settings controls: the music
 * and sound switches, the touchpad sensitivity buttons and the language choice. Each test opens or
 * starts a level and taps objects by name. It then checks saved PlayerPrefs values, icon sprite
 * names, audio playback and how far the rider moves. Every test ends by asserting that
 * Engine.Errors is empty. The helpers read this state so the tests compare names, clip lists and
 * distances, not raw components.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// Icon state is read as the sprite name on the found object's Image, such as "MusicOn" or
	/// "MusicOff".
	/// </summary>
	static string SpriteOf(string name) => GameHost.Find(name).GetComponent<Image>().sprite.name;
	/// <summary>
	/// Skips the music source, so the list holds only effect clips from the SoundManager's other
	/// AudioSources, flattened source by source.
	/// </summary>
	static string[] Played => SoundManager.instance.GetComponents<AudioSource>()
		.Where(s => s != SoundManager.instance.musicAudio).SelectMany(s => s.PlayedClips).ToArray();

	[Fact]
	public void MusicSwitchPausesAndResumesTheMusicAndIsSaved()
	{
		Levels.Open(1);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("MusicPreference"), PlayerPrefs.GetInt("SoundPreference")));
		Assert.Equal(("MusicOn", "SoundOn"), (SpriteOf("Music"), SpriteOf("Sound")));
		// Waits 3.5 seconds before the music is checked as playing.
		GameHost.Wait(3.5f);
		Assert.True(SoundManager.instance.musicAudio.isPlaying);

		// One tap must flip three things together: the saved preference, playback and the icon.
		// The second tap must restore all three.
		Assert.True(GameHost.Tap("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicPreference"));
		Assert.False(SoundManager.instance.musicAudio.isPlaying);
		Assert.Equal("MusicOff", SpriteOf("Music"));

		Assert.True(GameHost.Tap("Music"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicPreference"));
		Assert.True(SoundManager.instance.musicAudio.isPlaying);
		Assert.Equal("MusicOn", SpriteOf("Music"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MusicSwitchedOnAfterALaunchWithItOffStartsTheMusic()
	{
		Levels.Open(1, ("firstTimeCompleted", 1), ("MusicPreference", 0));
		GameHost.Wait(3.5f);
		// Music stays silent after the same wait, so the later tap must start it, not merely
		// resume it.
		Assert.False(SoundManager.instance.musicAudio.isPlaying);
		Assert.True(GameHost.Tap("Music"));
		Assert.True(SoundManager.instance.musicAudio.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Pauses and goes on, takes a coin and crashes: "button", "buy" and "death".</summary>
	static string[] RaceEffects()
	{
		Assert.True(GameHost.Tap("Play"));
		GameHost.Wait(2f);
		// Counting the clips first lets Skip(before) return only those caused by the pause,
		// continue, coin and barrier steps.
		int before = Played.Length;
		GameHost.Tap("Pause");
		GameHost.Tap("Continue");
		GameHost.Touch("Coin1");
		GameHost.Touch("Barrier");
		return Played.Skip(before).ToArray();
	}

	[Fact]
	public void SoundOffSilencesEffectsAndOnAgainPlaysThemAllAtFullVolume()
	{
		Levels.Open(1, ("firstTimeCompleted", 1), ("SoundPreference", 0));
		Assert.Equal("SoundOff", SpriteOf("Sound"));
		Assert.Empty(RaceEffects());

		// The level is reopened before each new race.
		Levels.Reopen();
		Assert.True(GameHost.Tap("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundPreference"));
		Assert.Equal("SoundOn", SpriteOf("Sound"));
		Assert.Equal((1f, 1f), (SoundManager.BgAudioVolume, SoundManager.SoundVolume));
		// Distinct and OrderBy let repeated effects pass; the expected array is in alphabetical
		// order.
		Assert.Equal(new[] { "button", "buy", "death" }, RaceEffects().Distinct().OrderBy(c => c));

		Levels.Reopen();
		Assert.True(GameHost.Tap("Sound"));
		Assert.Equal((0, "SoundOff"), (PlayerPrefs.GetInt("SoundPreference"), SpriteOf("Sound")));
		Assert.Empty(RaceEffects());
		Assert.Empty(Engine.Errors);
	}

	static float SteerOnce()
	{
		// Returns the rider's x shift for one 30-unit horizontal drag followed by one engine step.
		float x = Levels.Rider.position.x;
		Assert.True(GameHost.Drag(30, 0));
		Engine.Step();
		return Levels.Rider.position.x - x;
	}

	[Fact]
	public void TouchpadButtonsChangeTheSensitivityForTheNextDragAndAfterARestart()
	{
		Levels.Race(1);
		Assert.Equal("1", Levels.Text("TouchpadValue"));
		float normal = SteerOnce();
		// The baseline must exceed 0.2, so the later ratio checks compare real movement.
		Assert.True(normal > 0.2f, normal.ToString());

		// From 1, two plus taps and one minus tap give 1.5, so each tap is 0.5. A drag must then
		// move 1.5 times the baseline, to two decimals.
		Assert.True(GameHost.Tap("TouchpadPlus"));
		Assert.True(GameHost.Tap("TouchpadPlus"));
		Assert.True(GameHost.Tap("TouchpadMinus"));
		Assert.Equal("1.5", Levels.Text("TouchpadValue"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("TouchpadValue"));
		Assert.Equal(1.5f * normal, SteerOnce(), 2);

		GameHost.Tap("Pause");
		// After a restart, both the shown value and the steering must keep 1.5.
		Assert.True(GameHost.Tap("Restart"));
		GameHost.Wait(2.5f);
		Assert.Equal("1.5", Levels.Text("TouchpadValue"));
		Assert.Equal(1.5f * normal, SteerOnce(), 2);

		// Never below one step, so drags still steer the same way.
		for (int i = 0; i < 4; i++) Assert.True(GameHost.Tap("TouchpadMinus"));
		// Four minus taps from 1.5 go 1, 0.5, 0.5, 0.5, so the value stops at one step.
		Assert.Equal("0.5", Levels.Text("TouchpadValue"));
		Assert.Equal(0.5f * normal, SteerOnce(), 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SavedSensitivityHoldsWhenTheTouchpadStartsAfterItsButtons()
	{
		Levels.Open(1);
		PlayerPrefs.SetFloat("TouchpadValue", 1.5f);
		Touchpad pad = AllEssentialReferences.instance.touchpad;
		pad.enabled = false;   // its Start comes after TouchpadTweaking's, one order the engine allows
		Assert.True(GameHost.Tap("Play"));
		pad.enabled = true;
		Engine.Step();
		// The touchpad's speed must still pick up the saved 1.5 even when it is enabled after the
		// buttons.
		Assert.Equal((1.5f, "1.5"), (pad.speed, Levels.Text("TouchpadValue")));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(SystemLanguage.German, 4)]
	[InlineData(SystemLanguage.Russian, 0)]
	public void FirstStartTakesTheSystemLanguageForTheLocalisedImages(SystemLanguage system, int index)
	{
		Play.Fresh();
		// The system language is set before GameHost.Start, so the first launch stores the
		// matching index. That index, cast to Supported_Languages, names the expected sprite.
		Application.systemLanguage = system;
		GameHost.Start();
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level1");
		Engine.Step();
		Assert.Equal(index, PlayerPrefs.GetInt("selectedLanguage"));
		Assert.Equal((LocalizationManager.Supported_Languages)index + "_settings_text", SpriteOf("SettingsTitle"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChosenLanguageIsSavedAndTheMapShowsEveryLocalisedImageInIt()
	{
		Levels.Open(1);
		Assert.Equal("English_languages_text", SpriteOf("Languages"));
		Assert.True(GameHost.Tap("Languages"));
		Engine.Step();
		Assert.Equal("ChooseLanguage", SceneManager.GetActiveScene().name);
		Image[] outlines = GameHost.Find("LanguageSwitch").GetComponent<SelectLanguageSwitch>().outlineImages;
		// At first only the English outline is enabled.
		Assert.Equal(new[] { "Outline_English" }, outlines.Where(o => o.enabled).Select(o => o.name));

		Assert.True(GameHost.Tap("French"));
		// Tapping French saves index 3 and moves the single enabled outline.
		Assert.Equal(3, PlayerPrefs.GetInt("selectedLanguage"));
		Assert.Equal(new[] { "Outline_French" }, outlines.Where(o => o.enabled).Select(o => o.name));

		Assert.True(GameHost.Tap("Back"));
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level1");
		Engine.Step();
		Assert.Equal(("French_settings_text", "French_languages_text"), (SpriteOf("SettingsTitle"), SpriteOf("Languages")));
		// This title is a RawImage, so its texture name is checked, not a sprite.
		Assert.Equal("French_select_player", GameHost.Find("PlayerSelectTitle").GetComponent<RawImage>().texture.name);
		GameHost.Tap("Play");
		GameHost.Wait(2f);
		GameHost.Tap("Pause");
		Assert.Equal("French_game_paused", SpriteOf("PauseScreen"));
		Assert.Empty(Engine.Errors);
	}
}
