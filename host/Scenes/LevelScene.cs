// The host's build of the level scenes "Level1".."LevelN" (in place of the engine's scene files):
// the home view (the menu canvas over a demo ride), the race (the gameplay canvas, the rider and the
// managers), the track with its ground and coins, and the load of the gameplay essentials. Rivals
// (LevelScene.Rivals.cs), obstacles, the boss, the backdrop with the rider's visuals
// (LevelScene.Scenery.cs) and the home view's level pickers are built in partial files of their own.
// Objects are built in the order their scripts' Start must run.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;

public static partial class LevelScene
{
	/// <summary>GameManager.levelDistance: the race ends this far past the start point.</summary>
	public const int Distance = 1500;
	/// <summary>Coins along the track, "Coin1".., every CoinGap units from the start.</summary>
	public const int CoinCount = 5, CoinGap = 250;

	// The level being built and its key objects, for the parts built in other files.
	public static int Level;
	public static GameObject Rider;
	public static Transform Track, MainCanvas, GameCanvas, GameplayUI;
	public static UIManager UI;
	public static FirstScreenManager Menu;
	public static GameManager Game;
	public static CamController Cam;
	public static SceneViewManager View;
	public static AllEssentialReferences References;
	public static Transform StartPoint, BikeStartPoint, FlashPoint, HomePoint, Ground;

	public static void Build(int level)
	{
		Level = level;
		BuildSound();
		BuildScores();
		BuildTrack();
		BuildViews();
		BuildCamera();
		BuildCanvases();
		BuildRivals();
		BuildRider();
		BuildMoneyCoin();
		BuildMenu();
		BuildGameplayUI();
		BuildSettings();
		BuildManagers();
		BuildObstacles();
		if (level == GameHost.BossLevel) BuildBoss();
		BuildBackdrop();
		BuildPickers();
		Kit.Obj<GamePlayEssentials>("GamePlayEssentials");
		PutRiderOnGround();
	}

	/// <summary>The level's own SoundManager, which gives way to the one that survives from the map.</summary>
	static void BuildSound()
	{
		SoundManager sound = Kit.Obj<SoundManager>("SoundManager");
		sound.musics = new[] { Kit.Clip(SoundManager.musicName) };
		sound.sounds = Array.ConvertAll(new[] { "button", "buy", "death", "Jump", "HitOpp", "EndAnimSound",
			"loading_complete", "shutter_down", "dolphin_splash" }, Kit.Clip);
	}

	static void BuildScores()
	{
		Kit.Obj<ScoreManager>("ScoreManager");
		Kit.Obj<LevelManager>("LevelManager");
	}

	/// <summary>The points the views use, and on the race's track the ground, the coins, a barrier ("dead") and a gap ("fallingDown").</summary>
	static void BuildTrack()
	{
		StartPoint = Kit.Obj("StartPoint", null, new Vector3(0, 1, 0)).transform;
		BikeStartPoint = Kit.Obj("BikeStartPoint", null, new Vector3(0, 1, 0)).transform;
		FlashPoint = Kit.Obj("FlashPoint", null, new Vector3(0, 1, 150)).transform;
		HomePoint = Kit.Obj("HomePoint", null, new Vector3(0, 1, 4000)).transform;

		Track = Kit.Obj("Track").transform;
		Ground = Kit.Obj("Ground", Track, typeof(BoxCollider)).transform;
		Ground.tag = "ground";
		GameObject coinEffect = Kit.Prefab(Kit.Obj("CoinEffect", null, typeof(ParticleSystem)));
		for (int i = 1; i <= CoinCount; i++)
		{
			GameObject coin = Kit.Obj("Coin" + i, Track, new Vector3(0, 1, i * CoinGap), typeof(SphereCollider));
			coin.GetComponent<Collider>().isTrigger = true;
			coin.AddComponent<CollectableScript>().scoreEffect = coinEffect;
		}
		Kit.Obj("Barrier", Track, new Vector3(0, 1, Distance - 50), typeof(BoxCollider)).tag = "dead";
		GameObject gap = Kit.Obj("Gap", Track, new Vector3(0, 0, Distance - 30), typeof(BoxCollider));
		gap.GetComponent<Collider>().isTrigger = true;
		gap.tag = "fallingDown";
	}

	/// <summary>The home view's looping roads and the SceneViewManager that switches between home view and race.</summary>
	static void BuildViews()
	{
		var roads = Kit.Obj<StartingRoadsInitializer>("StartingRoads");
		roads.startingRoads = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			roads.startingRoads[i] = Kit.Obj("StartingRoad" + (i + 1), roads.transform).transform;
			Kit.Obj("road", roads.startingRoads[i]);
		}
		roads.startPointOnZ = HomePoint.position.z;

		GameObject go = Kit.Obj("SceneViewManager", null, new Vector3(0, 0, HomePoint.position.z));
		View = go.AddComponent<SceneViewManager>();
		go.AddComponent<SartingRoadsLooper>();
		View.dummyInitialPoint = HomePoint;
		View.bikeStartPoint = BikeStartPoint;
		View.FlashPoint = FlashPoint;
	}

	/// <summary>The camera rig under its parent (which the boss's dash turns): follow camera with the multiplier blast as the camera's first child; the notification camera.</summary>
	static void BuildCamera()
	{
		GameObject rig = Kit.Obj("CameraRig", Kit.Obj("CameraParent").transform);
		Cam = rig.AddComponent<CamController>();
		Cam.csf = rig.AddComponent<CustomSmoothFollow>();
		Cam.cam = Kit.Obj("MainCamera", rig.transform, new Vector3(0, 8, -12), typeof(Camera), typeof(Grayscale), typeof(VignetteAndChromaticAberration));
		Cam.cam.tag = "MainCamera";
		Kit.Obj("MultiplierBlast", Cam.cam.transform, typeof(ParticleSystem));
		Cam.buyEffectPrefab = Kit.Prefab(Kit.Obj("BuyEffect", null, typeof(ParticleSystem)));
		// The camera LaunchNotification takes for its unlock notifications (found by its layer).
		Kit.Obj("NotificationCamera", null, typeof(Camera)).layer = LayerMask.NameToLayer("Notification");
	}

	/// <summary>The two canvases and the UIManager that swaps them.</summary>
	static void BuildCanvases()
	{
		MainCanvas = Kit.UI("MainScreenCanvas", null, typeof(Canvas)).transform;
		GameCanvas = Kit.UI("GamePlayCanvas", null, typeof(Canvas)).transform;
		UI = Kit.Obj<UIManager>("UIManager");
		UI.mainScreenCanvas = MainCanvas.gameObject;
		UI.gamePlayCanvas = GameCanvas.gameObject;
		UI.videoButtons = new Transform[0];
		UI.crownObjs = new GameObject[0];
		UI.playerNameField = Kit.UI("NameField", MainCanvas).AddComponent<InputField>();
		UI.playerNameField.placeholder = Kit.Text("Placeholder", UI.playerNameField.transform, "Your name");
		References = Kit.Obj<AllEssentialReferences>("AllEssentialReferences");
		References.helpHand = Kit.Image("HelpHand", Kit.UI("HelpSlider", MainCanvas).transform).transform;
	}

	/// <summary>The home view: money, the four menu buttons with their screens, the three upgrades, play and player select.</summary>
	static void BuildMenu()
	{
		Menu = Kit.Obj<FirstScreenManager>("FirstScreenManager");
		FirstScreenManager m = Menu;
		Transform c = MainCanvas;
		m.totalEarnings = Kit.Text("Money", c);
		m.menuScreens = new Image[4];
		m.activeMenuButtons = new Sprite[4];
		m.inActiveMenuButtons = new Sprite[4];
		UnityEngine.Events.UnityAction[] handlers = { m.firstMenuButton, m.secondMenuButton, m.thirdMenuButton, m.fourthMenuButton };
		for (int i = 0; i < 4; i++)
		{
			Button button = Kit.Button("MenuButton" + (i + 1), c, handlers[i]);
			m.menuScreens[i] = Kit.Image("MenuScreen" + (i + 1), button.transform);
			m.activeMenuButtons[i] = Kit.Sprite("MenuButtonActive" + (i + 1));
			m.inActiveMenuButtons[i] = Kit.Sprite("MenuButtonInactive" + (i + 1));
		}

		m.topSpeedLevel = Kit.Text("TopSpeedLevel", c, "1");
		m.topSpeedValue = Kit.Text("TopSpeedValue", c);
		m.SpeedCost = Kit.Text("TopSpeedCost", c);
		m.buySpeedButton = Kit.Button("BuySpeed", c, m.buySpeed).gameObject;
		m.boostPowerLevel = Kit.Text("BoostLevel", c, "1");
		m.boostPowerValue = Kit.Text("BoostValue", c, "6 Gs");
		m.boostCost = Kit.Text("BoostCost", c, "$10");
		m.buyBoostButton = Kit.Button("BuyBoost", c, m.buyBoost).gameObject;
		m.earningIncrementLevel = Kit.Text("EarningsLevel", c, "1");
		m.earningIncrementValue = Kit.Text("EarningsValue", c);
		m.incrementCost = Kit.Text("EarningsCost", c);
		m.buyEarningIncrementButton = Kit.Button("BuyEarnings", c, m.buyEarningIncrement).gameObject;

		Kit.Button("Play", c, m.onPlayClicked);
		m.slider = References.helpHand.parent.gameObject;
		m.offlinePopUp = Kit.UI("OfflinePopUp", c);
		m.offlineEarningText = Kit.Text("OfflineEarning", m.offlinePopUp.transform);
		m.doubleOfflineEarningText = Kit.Text("OfflineEarning2x", m.offlinePopUp.transform);
		Kit.Button("OfflineCollect", m.offlinePopUp.transform, m.collectOfflineEarnings);
		Kit.Button("OfflineCollect2x", m.offlinePopUp.transform, m.collectDoubleOfflineEarnings);
		m.offlinePopUp.SetActive(false);
		m.topCover = Kit.Image("TopCover", c);
		m.bottomCover = Kit.Image("BottomCover", c);
		m.topCover.gameObject.SetActive(false);
		m.bottomCover.gameObject.SetActive(false);
		BuildPlayerButton(c);
	}

	/// <summary>The player-select button: the selected character's picture, its model and the new-characters badge.</summary>
	static void BuildPlayerButton(Transform parent)
	{
		GameObject go = Kit.UI("PlayerSelect", parent);
		Button button = go.AddComponent<Button>();
		button.targetGraphic = go.AddComponent<RawImage>();
		button.onClick.AddListener(Menu.playerSelectClicked);
		go.AddComponent<SelectPlayer>();
		PlayerList list = Characters.BuildPlayerList(null);
		Kit.Prefab(list.gameObject);
		var shown = go.AddComponent<DisplaySelectedPlayer>();
		shown.playerList = list;
		shown.spawnPoint = Kit.Obj("ModelPoint", go.transform).transform;
		shown.text_displayNewCharacter = Kit.Text("NewPlayers", Kit.Image("NewPlayersBadge", go.transform).transform);
		go.AddComponent<DisplayPlayerNumber>().text_displayNewCharacter = Kit.Text("NewCharacters", Kit.Image("NewCharactersBadge", go.transform).transform);
	}

	/// <summary>The race's HUD (level bar, score, multiplier, pause, touchpad) and its pause, game-over and level-complete screens.</summary>
	static void BuildGameplayUI()
	{
		UIManager u = UI;
		GameplayUI = Kit.UI("GameplayUI", GameCanvas).transform;
		u.gameplayUI = GameplayUI.gameObject;
		u.scoreText = Kit.Text("Score", GameplayUI);
		u.FlyingTimeText = Kit.Text("Multiplier", GameplayUI, "x1");
		u.FlyingTimeText.gameObject.AddComponent<Animator>();
		u.FlyingTimeText.gameObject.AddComponent<Outline>();
		u.multiplierFillBar = Kit.Image("MultiplierBar", GameplayUI);
		u.pauseButton = Kit.Button("Pause", GameplayUI, u.pauseGame).gameObject;
		u.milesText = Kit.Text("Miles", GameplayUI);
		u.DragonImgObj = Kit.Image("Dragon", GameplayUI).gameObject;
		u.DragonImgObj.SetActive(false);
		u.DragonInstructionText = new[] { Kit.Text("DragonInstruction", GameplayUI), Kit.Text("DragonCrown", GameplayUI) };
		References.touchpad = Kit.UI("Touchpad", GameplayUI, typeof(Image)).AddComponent<Touchpad>();

		LevelBarScript bar = Kit.Obj<LevelBarScript>("LevelBar", GameplayUI);
		bar.currentLevelNum = Kit.Text("CurrentLevel", bar.transform);
		bar.nexttLevelNum = Kit.Text("NextLevel", bar.transform);
		bar.slider = Kit.Image("LevelFill", bar.transform);
		bar.slider.rectTransform.sizeDelta = new Vector2(500, 40);
		bar.movingTracker = Kit.Image("LevelTracker", bar.transform);

		GameObject bonus = Kit.Text("Bonus", null).gameObject;
		u.bonusPrefab = Kit.Prefab(bonus).GetComponent<Text>();
		u.BossDamageBarObj = Kit.Image("BossDamageBar", GameCanvas).gameObject;

		u.pauseScreen = HiddenScreen("PauseScreen");
		Kit.Button("Continue", u.pauseScreen.transform, u.continueAfterPause);
		Kit.Button("Home", u.pauseScreen.transform, u.homeButtonPressed);
		Kit.Button("Restart", u.pauseScreen.transform, u.restartButtonClicked);

		u.gameOverScreen = HiddenScreen("GameOverScreen");
		Transform over = u.gameOverScreen.transform;
		u.finalScore = Kit.Text("GameOverScore", over);
		u.finalScoreDouble = Kit.Text("GameOverScore2x", over);
		u.totalMoney = Kit.Text("GameOverMoney", over);
		u.collectButtonGC = Kit.Button("GameOverCollect", over, u.collectMoneyAndReturn).transform;
		Kit.Button("GameOverCollect2x", over, u.collectDoubleAndRestart);

		u.levelCompleteScreen = HiddenScreen("LevelCompleteScreen");
		Transform done = u.levelCompleteScreen.transform;
		u.runningScore = Kit.Text("LevelScore", done);
		u.lcEarnedMoney = Kit.Text("LevelEarned", done);
		u.lcEarnedMoney2 = Kit.Text("LevelEarned2x", done);
		u.lcTotalMoney = Kit.Text("LevelMoney", done);
		u.collectButtonLC = Kit.Button("LevelCollect", done, u.collectMoneyAndContinue).transform;
		Kit.Button("LevelCollect2x", done, u.collectDoubleAndContinue);
	}

	static GameObject HiddenScreen(string name)
	{
		GameObject screen = Kit.UI(name, GameCanvas, typeof(Image));
		screen.SetActive(false);
		return screen;
	}

	/// <summary>The rider: the body with the physics and the scripts, its colliders, the chosen character's bike and the name plate.</summary>
	static void BuildRider()
	{
		Rider = Kit.Obj("Player", null, typeof(Rigidbody), typeof(SphereCollider));
		Rider.tag = "Player";
		MovementController mc = Rider.AddComponent<MovementController>();
		AutomatedBikeMovementScript demo = Rider.AddComponent<AutomatedBikeMovementScript>();
		demo.enabled = false;
		demo.helpHand = References.helpHand;
		Rider.AddComponent<LattuCollision>();
		Transform r = Rider.transform;

		Transform bikeParent = Kit.Obj("Character", r).transform;
		mc.character = bikeParent.gameObject;
		Trigger(Kit.Obj("CharacterBody", bikeParent, new Vector3(0, 1.5f, 0), typeof(CapsuleCollider), typeof(CharacterCollision)), "Untagged");
		mc.pc6_forWheelie = Kit.Obj("Wheelie", Kit.Obj("WheelieHolder", bikeParent).transform).transform;
		mc.bike = Kit.Obj("Bike", r, typeof(BoxCollider), typeof(MeshCollider));
		mc.bike.GetComponent<MeshCollider>().enabled = false;
		Trigger(mc.bike, "PlayerBike");
		GameObject main = Trigger(Kit.Obj("MainCollider", r, typeof(BoxCollider)), "PlayerMainCollider");
		GameObject front = Trigger(Kit.Obj("FrontCollider", r, new Vector3(0, 0, 1), typeof(SphereCollider)), "PlayerFrontCollider");
		GameObject frontWheel = Trigger(Kit.Obj("FrontWheel", r, new Vector3(0, -0.5f, 1), typeof(SphereCollider), typeof(WheelCollision)), "Untagged");
		Trigger(Kit.Obj("RearWheel", r, new Vector3(0, -0.5f, -1), typeof(SphereCollider), typeof(WheelCollision)), "Untagged");
		PlayerFallEffect fall = front.AddComponent<PlayerFallEffect>();
		Kit.SetField(fall, "playerMainCollider", main);
		Kit.SetField(fall, "FrontWheelCollider", frontWheel);
		mc.smokeParticle = Kit.Obj("Smoke", r, typeof(ParticleSystem));
		mc.bikeAnimator = Kit.Obj<Animator>("BikeAnimator", r);
		mc.startPoint = StartPoint;

		mc.namePosPlane = Kit.Obj("NamePlate", r, new Vector3(0, 3, 0));
		PlayerFacialExpressions plate = mc.namePosPlane.AddComponent<PlayerFacialExpressions>();
		plate.Player = r;
		plate.playerPosText = Kit.Obj<TextMesh>("PlayerPosition", mc.namePosPlane.transform);
		plate.playerNameText = Kit.Obj<TextMesh>("PlayerName", mc.namePosPlane.transform);

		EnergyLevel energy = Kit.Obj<EnergyLevel>("Energy", r);
		energy.mainCamera = Cam.cam.transform;
		energy.scalePointTimer = Kit.Obj("EnergyFill", energy.transform).transform;
		energy.LattuDeathEffectObj = Kit.Obj<LattuPlayerDeathEffect>("DeathEffect", r).transform;
		energy.LattuDeathEffectObj.GetComponent<LattuPlayerDeathEffect>().enabled = false;

		SelectedPlayerInitializer chosen = Kit.Obj<SelectedPlayerInitializer>("SelectedPlayerInitializer");
		chosen.bikeParent = bikeParent;
		chosen.playerPrefabs = new GameObject[Characters.Count];
		for (int i = 0; i < Characters.Count; i++)
			chosen.playerPrefabs[i] = Kit.Prefab(RiderVisuals(BikePrefab("Bike_" + Characters.Data[i].name), i));

		Cam.csf.bike = r;
		Cam.csf.target = r;
		References.mainCamera = Cam.cam.transform;
		References.winEffectPrefab = Kit.Obj("WinEffect", null, typeof(ParticleSystem)).transform;
		References.startPoint = StartPoint;
	}

	/// <summary>
	/// A character on its bike, as MovementController takes it apart through BikeRefHolder: the body
	/// with its finish clips, the ragdoll dummy, the chain and the motorcycle with its wheels.
	/// </summary>
	public static GameObject BikePrefab(string name)
	{
		GameObject root = Kit.Obj(name);
		BikeRefHolder refs = root.AddComponent<BikeRefHolder>();
		refs.BikeRotate = Kit.Obj("BikeRotate", root.transform);
		Transform rotate = refs.BikeRotate.transform;
		refs.PlayerMainBody = Kit.Obj("PlayerMainBody", rotate);
		Animation clips = refs.PlayerMainBody.AddComponent<Animation>();
		foreach (string clip in new[] { "End_anim1", "End_anim2" })
			clips.AddClip(new AnimationClip { name = clip }, clip);
		refs.character_Mesh = Kit.Obj("CharacterMesh", refs.PlayerMainBody.transform, typeof(SkinnedMeshRenderer));
		refs.Dummy = Kit.Obj("Dummy", root.transform, typeof(Rigidbody));
		refs.bike_Chain = Kit.Obj("BikeChain", rotate);
		refs.chainParticles = Kit.Obj("ChainParticles", refs.bike_Chain.transform, typeof(ParticleSystem));
		refs.motorCycleRef = Kit.Obj("MotorCycle", rotate, typeof(MeshRenderer));
		refs.motorCycle_frontWheel = Kit.Obj("MotorCycleFrontWheel", refs.motorCycleRef.transform, typeof(MeshRenderer));
		refs.motorCycle_rearWheel = Kit.Obj("MotorCycleRearWheel", refs.motorCycleRef.transform, typeof(MeshRenderer));
		return root;
	}

	/// <summary>The race's managers: the GameManager on the object the views switch on for the race.</summary>
	static void BuildManagers()
	{
		GameObject manager = Kit.Obj("Manager");
		Game = manager.AddComponent<GameManager>();
		Game.levelDistance = Distance;
		Game.isBossLevel = Level == GameHost.BossLevel;
		View.Manager = manager;
	}

	/// <summary>The rider starts on the ground: the host tells the rider's body it touches it once the level is loaded.</summary>
	static void PutRiderOnGround()
	{
		GameObject rider = Rider, ground = Ground.gameObject;
		UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = null;
		onLoaded = (scene, mode) =>
		{
			SceneManager.sceneLoaded -= onLoaded;
			if (rider != null && ground != null) Engine.Touch(rider, ground, TouchKind.Stay);
		};
		SceneManager.sceneLoaded += onLoaded;
	}

	static GameObject Trigger(GameObject go, string tag)
	{
		go.tag = tag;
		go.GetComponent<Collider>().isTrigger = true;
		return go;
	}
}
