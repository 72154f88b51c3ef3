// The level scene's settings and services: in the home view the music and sound switches, the
// language button, the leaderboard, rate-us and restore-purchases buttons; in the race's HUD the
// touchpad sensitivity buttons (the touchpad's Awake resets its speed before TouchpadTweaking's
// Start applies the saved one); and the localised images of the level's screens.
using UnityEngine;
using UnityEngine.UI;
using Keys = LocalizationManager.Image_keys;

public static partial class LevelScene
{
	static void BuildSettings()
	{
		Transform settings = Kit.UI("Settings", MainCanvas).transform;
		Localise(Kit.Image("SettingsTitle", settings), Keys.settings_text);
		SoundSettings sound = settings.gameObject.AddComponent<SoundSettings>();
		sound.musicButton = Kit.Button("Music", settings, sound.musicSwitchClicked).GetComponent<Image>();
		sound.soundButton = Kit.Button("Sound", settings, sound.soundSwitchClicked).GetComponent<Image>();
		sound.musicOn = Kit.Sprite("MusicOn");
		sound.musicOff = Kit.Sprite("MusicOff");
		sound.soundOn = Kit.Sprite("SoundOn");
		sound.soundOff = Kit.Sprite("SoundOff");

		MultipleScenesLoader loader = settings.gameObject.AddComponent<MultipleScenesLoader>();
		Localise(Kit.Button("Languages", settings, loader.OpenChooseLanguageScene).GetComponent<Image>(), Keys.languages_text);
		Kit.Button("Leaderboard", settings).gameObject.AddComponent<ShowLeaderBoard>();
		Kit.Button("RateUs", settings).gameObject.AddComponent<RateUs_Invoke>();
		RestorePurchases restore = settings.gameObject.AddComponent<RestorePurchases>();
		Kit.Button("RestorePurchases", settings, restore.RestorePurchase);

		TouchpadTweaking pad = Kit.Obj<TouchpadTweaking>("TouchpadSensitivity", GameplayUI);
		pad.touchpad = References.touchpad;
		pad.touchpadText = Kit.Text("TouchpadValue", pad.transform);
		Kit.Button("TouchpadPlus", pad.transform, pad.IncreaseTouchpadValue);
		Kit.Button("TouchpadMinus", pad.transform, pad.DecreaseTouchpadValue);

		Kit.RawImage("PlayerSelectTitle", MainCanvas.Find("PlayerSelect"))
			.gameObject.AddComponent<LocaliseRawImage>().rawImageKey = Keys.select_player;
		Localise(UI.pauseScreen.GetComponent<Image>(), Keys.game_paused);
		Localise(UI.levelCompleteScreen.GetComponent<Image>(), Keys.level_complete);
		Localise(UI.collectButtonLC.GetComponent<Image>(), Keys.collect);
		Localise(UI.collectButtonGC.GetComponent<Image>(), Keys.collect);
	}

	static void Localise(Image image, Keys key)
	{
		image.gameObject.AddComponent<LocaliseImage>().key = key;
	}
}
