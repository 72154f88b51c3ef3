// The host's build of the scene "FirstScene" (in place of the engine's scene file): the level map
// with one pointer per level scene, its bonus panels and the managers that live in it.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class FirstScene
{
	/// <summary>
	/// Steps run in a fixed order: the panel canvas first, then the map, then the collect effect,
	/// scroll controller, music, sound, the managers with no fields set, the connection alert, and
	/// last the two retention builders in FirstSceneRetention.cs.
	/// </summary>
	public static void Build()
	{
		LevelSelectionUImanager ui = BuildPanels();
		LevelProgressionManager map = BuildMap();
		// A ParticleSystem object marked as a prefab, so the UI manager only ever receives copies
		// of it.
		ui.collectEffectPrefab = Kit.Prefab(Kit.Obj("CollectEffect", null, typeof(ParticleSystem)));

		var scroll = Kit.Obj<LevelSelectionScrollController>("LevelSelectionScrollController");
		// The scroll controller gets the transform of the map world that BuildMap made.
		scroll.LevelsWorldHolder = map.transform;
		Transform mapCanvas = Kit.Obj("MapCanvas", null, typeof(RectTransform), typeof(Canvas)).transform;
		// A TouchpadVertical on an Image under its own canvas; GameHost.Drag picks the first
		// active Touchpad or TouchpadVertical it finds, so on the map a drag reaches this pad.
		scroll.touchpadVertical = Kit.UI("Touchpad", mapCanvas, typeof(Image)).AddComponent<TouchpadVertical>();

		var music = Kit.Obj("LevelSelectionMusic", null, typeof(AudioSource)).AddComponent<LevelSelectionMusic>();
		music.musics = new[] { Kit.Clip("BgMusic2") };
		music.buttonSound = Kit.Clip("button");
		music.starCollectedSound = Kit.Clip("star_collected");
		// The button sound plays through a separate AudioSource on a child object, not through the
		// music object's own source.
		music.buttonAudioSource = Kit.Obj<AudioSource>("ButtonAudio", music.transform);

		var sound = Kit.Obj<SoundManager>("SoundManager");
		sound.musics = new[] { Kit.Clip(SoundManager.musicName) };
		// Array.ConvertAll turns each name into a blank clip of that name, keeping the order
		// listed.
		sound.sounds = Array.ConvertAll(new[] { "button", "shutter_down", "loading_complete", "buy", "death", "HitOpp", "Jump",
			"dolphin_splash", "Seagull 003", "bossDead", "Boss_ball_hit", "boss_object_leave", "EndAnimSound" }, Kit.Clip);

		Kit.Obj<OffTimeCalculator>("OffTimeCalculator");
		BuildLocalization();
		Kit.Obj<ScoreManager>("ScoreManager");
		Kit.Obj<GameStatistics>("GameStatistics");

		Transform net = Kit.Obj("InternetConnection", null, typeof(RectTransform), typeof(Canvas)).transform;
		RawImage alert = Kit.RawImage("NoConnectionAlert", net);
		// The alert's texture is set by LocaliseRawImage from the noInternetConnection key, and
		// InternetConnection is handed the alert's object.
		alert.gameObject.AddComponent<LocaliseRawImage>().rawImageKey = LocalizationManager.Image_keys.noInternetConnection;
		net.gameObject.AddComponent<InternetConnection>().noConnectionAlert = alert.gameObject;

		// Both of these are defined in FirstSceneRetention.cs.
		BuildNotifications();
		BuildDailyReward();
	}

	/// <summary>The panel canvas that survives loads: splash, panel holder with the four bonus panels, shutters, result overlay.</summary>
	static LevelSelectionUImanager BuildPanels()
	{
		GameObject canvas = Kit.Obj("LevelSelectionUI", null, typeof(RectTransform), typeof(Canvas));
		var ui = canvas.AddComponent<LevelSelectionUImanager>();
		Transform c = canvas.transform;

		ui.splashScreen = Kit.RawImage("SplashScreen", c);
		Kit.RawImage("SplashTitle", ui.splashScreen.transform);

		// The holder starts inactive, so all four panels under it are inactive in the hierarchy;
		// GameHost.Find and Tap only reach active objects, so no collect button can be tapped
		// until the holder and its panel are switched on.
		ui.lsUIHolder = Kit.UI("PanelHolder", c);
		ui.lsUIHolder.SetActive(false);
		Transform h = ui.lsUIHolder.transform;
		// Each panel's two Texts come back through the out parameters into the manager's fields,
		// and its buttons call the manager's handlers. With prefix "LC", the buttons are
		// "LC_Collect" and "LC_Collect2x", and their texts are "LC_CollectText" and
		// "LC_Collect2xText".
		ui.levelCompleteUI = Panel("LevelComplete", h, "LC", out ui.lc_collect_text, out ui.lc_collect2x_text, ui.LC_collect_clicked, ui.LC_collect2x_clicked);
		ui.levelFailedUI = Panel("LevelFailed", h, "LF", out ui.lf_collect_text, out ui.lf_collect2x_text, ui.LF_collect_clicked, ui.Lf_collect2x_clicked);
		ui.offlineEarningsUI = Panel("OfflineEarnings", h, "OE", out ui.oe_collect_text, out ui.oe_collect2x_text, ui.OE_collect_clicked, ui.OE_collect2x_clicked);
		ui.firstTimeUI = Panel("FirstTime", h, "FT", out ui.ft_collect_text, out ui.ft_collect2x_text, ui.FT_collect_clicked, ui.FT_collect2x_clicked);

		ui.top_Cover = Kit.Image("TopCover", c);
		// The two shutters start 480 units above and below the canvas centre.
		ui.top_Cover.transform.localPosition = new Vector3(0, 480, 0);
		ui.bottom_Cover = Kit.Image("BottomCover", c);
		ui.bottom_Cover.transform.localPosition = new Vector3(0, -480, 0);

		ui.fadeCover = Hidden(Kit.Image("FadeCover", c));
		// The percentage text is made as the image's child before the image is hidden. Hidden
		// clears only the image's colour, but deactivating the image also hides the text.
		ui.fadeCoverPercentage = Kit.Image("FadeCoverPercentage", c);
		ui.percentageText = Kit.Text("PercentageText", ui.fadeCoverPercentage.transform);
		Hidden(ui.fadeCoverPercentage);
		ui.youEarnedBg = Hidden(Kit.RawImage("YouEarnedBg", c));
		ui.LcStrip = Hidden(Kit.RawImage("LcStrip", c));
		ui.earnedAmountText = Hidden(Kit.Text("EarnedAmountText", c));
		ui.youEarnedText = Hidden(Kit.Text("YouEarnedText", c));
		// The time scale text is the only overlay text left visible.
		ui.timescale = Kit.Text("TimeScaleText", c);
		return ui;
	}

	static GameObject Panel(string name, Transform parent, string prefix, out Text collect, out Text collect2x,
		UnityEngine.Events.UnityAction onCollect, UnityEngine.Events.UnityAction onCollect2x)
	{
		GameObject panel = Kit.UI(name, parent, typeof(RawImage));
		collect = Kit.Text(prefix + "_CollectText", Kit.Button(prefix + "_Collect", panel.transform, onCollect).transform);
		collect2x = Kit.Text(prefix + "_Collect2xText", Kit.Button(prefix + "_Collect2x", panel.transform, onCollect2x).transform);
		// The panel is switched off only after its buttons and texts are built under it.
		panel.SetActive(false);
		return panel;
	}

	/// <summary>An overlay that starts hidden and see-through (the result overlay fades it in).</summary>
	static T Hidden<T>(T g) where T : Graphic
	{
		// White with alpha 0: fully see-through once switched on, until its colour is raised.
		g.color = new Color(1, 1, 1, 0);
		g.gameObject.SetActive(false);
		return g;
	}

	/// <summary>The map world with the theme sections and one pointer per level scene, the camera and the props.</summary>
	static LevelProgressionManager BuildMap()
	{
		GameObject world = Kit.Obj("LevelsWorld");
		var map = world.AddComponent<LevelProgressionManager>();
		// At (0, 250, -150), tilted 50 degrees down, and tagged "MainCamera".
		Camera cam = Kit.Obj("Main Camera", null, new Vector3(0, 250, -150), typeof(Camera), typeof(AudioListener)).GetComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		map.mainCam = cam.transform;
		// Copies the camera's position and rotation as they are at build time, keeping a record of
		// the starting pose.
		map.camOrgPosTransform = Kit.Obj("CamOrgPos", null, cam.transform.position).transform;
		map.camOrgPosTransform.rotation = cam.transform.rotation;
		map.winEffect = Kit.Prefab(Kit.Obj("WinEffect", null, typeof(ParticleSystem)));

		map.Theme_1n2 = Kit.Obj("Theme_1n2", world.transform);
		map.Theme_3n4 = Kit.Obj("Theme_3n4", world.transform);
		map.Theme_5n6 = Kit.Obj("Theme_5n6", world.transform);
		// Pointer n is stored at index n - 1.
		map.pointers = new Transform[GameHost.LevelCount];
		for (int n = 1; n <= GameHost.LevelCount; n++)
		{
			// Levels 1-4 lie in the first theme section, the rest in the second: both stay on for the first pointers.
			GameObject theme = n <= 4 ? map.Theme_1n2 : map.Theme_3n4;
			// Each pointer sits at the end of a chain: Road_n, then Stop_n, then Pointer_n, all
			// under its theme section.
			Transform stop = Kit.Obj("Stop_" + n, Kit.Obj("Road_" + n, theme.transform).transform).transform;
			// Odd levels sit at x -60 and even ones at +60, with z = 50 + 150n. So level 1 is at
			// (-60, 0, 200), level 4 at (60, 0, 650) and level 5 at (-60, 0, 800).
			GameObject p = Kit.Obj("Pointer_" + n, stop, new Vector3(n % 2 == 0 ? 60 : -60, 0, 50 + 150 * n),
				typeof(BoxCollider), typeof(MeshRenderer));
			var gps = p.AddComponent<GpsPointerScript>();
			// With BossLevel 4, only Pointer_4 is flagged as the boss pointer.
			gps.isBossPointer = n == GameHost.BossLevel;
			gps.lockedPointer = Kit.Obj("Lock", p.transform).transform;
			gps.brokenPointer = Kit.Obj("BrokenLock", p.transform).transform;
			// The broken lock starts off while the lock stays on.
			gps.brokenPointer.gameObject.SetActive(false);
			gps.backLight = Kit.Obj("BackLight", p.transform).transform;
			gps.levelNumText = Kit.Obj<TextMesh>("LevelNum", p.transform);
			gps.star = Kit.Obj("Star", p.transform);
			map.pointers[n - 1] = p.transform;
		}

		var car = Kit.Obj<LevelSelectionPropAnim>("MapCar", world.transform);
		car.vehicle = car.transform;
		car.speed = 20;
		car.forwardTurn = true;
		var scooter = Kit.Obj<Scootermove>("MapScooter", world.transform);
		scooter.vehicle = scooter.transform;
		scooter.speed = 15;
		scooter.rightTurn = true;
		// Reflection: if the private field is renamed, GetField returns null and SetValue throws a
		// NullReferenceException when the scene is built.
		Kit.SetField(scooter, "onLevelSelection", true);
		return map;
	}

	/// <summary>The localization manager with one texture holder (a prefab with the twenty textures) per language.</summary>
	static void BuildLocalization()
	{
		var loc = Kit.Obj<LocalizationManager>("LocalizationManager");
		loc.SupportedLangImgHolders = new System.Collections.Generic.List<LocalizationManager.Language_Image_Holders>();
		foreach (LocalizationManager.Supported_Languages lang in Enum.GetValues(typeof(LocalizationManager.Supported_Languages)))
		{
			// One holder for each value of Supported_Languages, in enum order.
			var holder = Kit.Obj<LanguageImageHolder>("Images_" + lang);
			holder.allTextures = new System.Collections.Generic.List<Texture>();
			// Only public fields declared exactly as Texture get a blank texture, named
			// "<language>_<field>". The allTextures list is left empty.
			foreach (FieldInfo f in typeof(LanguageImageHolder).GetFields())
				if (f.FieldType == typeof(Texture)) f.SetValue(holder, Kit.Tex(lang + "_" + f.Name));
			// The holder is marked as a prefab only after its textures are set. It is never
			// active, so the manager reaches it only through this list.
			Kit.Prefab(holder.gameObject);
			loc.SupportedLangImgHolders.Add(new LocalizationManager.Language_Image_Holders { Language = lang, ImageHolder = holder });
		}
	}
}
