/*
 * Checks the obstacles, scenery and camera effects of levels 1 and 2 against their scripted
 * motion, by touching named triggers and waiting. Part finds an object by name, Touch asserts that
 * each named touch lands, and Near compares positions within a distance. Ranges steps the engine
 * over a span and tracks the minimum and maximum of each probe. That lets a swinging part be
 * checked against both of its limits without depending on any single frame.
 */
using System;
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

public class ObstacleTests
{
	static Transform Part(string name) => GameHost.Find(name).transform;
	static bool Gone(string name) => GameHost.Find(name) == null;

	/// <summary>
	/// Asserts each touch separately, with the name as the message, so a failure shows which touch
	/// did not land.
	/// </summary>
	static void Touch(params string[] names)
	{
		foreach (string name in names) Assert.True(GameHost.Touch(name), name);
	}

	/// <summary>The signed angle of an Euler component, in -180..180.</summary>
	static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

	/// <summary>
	/// Checks a distance rather than exact equality, 0.05 by default. The message shows both
	/// vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 0.05f) => Assert.True((expected - actual).magnitude < within, expected + " != " + actual);

	/// <summary>
	/// low and high start at each probe's current value and widen at every step.
	/// </summary>
	static void Ranges(float seconds, params (Func<float> value, float min, float max)[] checks)
	{
		var low = checks.Select(c => c.value()).ToArray();
		var high = low.ToArray();
		// Advances by Time.deltaTime per step, so the span is counted in game time.
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			Engine.Step();
			for (int i = 0; i < checks.Length; i++)
			{
				low[i] = Math.Min(low[i], checks[i].value());
				high[i] = Math.Max(high[i], checks[i].value());
			}
		}
		for (int i = 0; i < checks.Length; i++)
		{
			// Each extreme must lie within 1 of its expected limit. For example, a probe expected
			// at -8.5 and 8.5 passes if its minimum lies in -9.5..-7.5 and its maximum in
			// 7.5..9.5.
			Assert.InRange(low[i], checks[i].min - 1f, checks[i].min + 1f);
			Assert.InRange(high[i], checks[i].max - 1f, checks[i].max + 1f);
		}
	}

	[Fact]
	public void TriggersDropSlideAndSwitchOnTheirBlocksWhenTheRiderArrives()
	{
		Levels.Race(1);
		GameHost.Wait(1f);
		// Before any trigger, the rotating parts stand at identity.
		Assert.Equal(Quaternion.identity, Part("HammerHandle").rotation);
		Assert.Equal(Quaternion.identity, Part("SpinCannonHandle").rotation);
		Assert.Equal(Quaternion.identity, Part("SwingCannon").rotation);

		// All the triggers at once. After 0.5 s the parts are partway through their turns.
		Touch("DropTrigger", "CannonTrigger", "SwingTrigger", "GaugeTrigger", "SpinCannonTrigger", "HammerTrigger", "FallTrigger");
		GameHost.Wait(0.5f);
		Assert.InRange(Part("HammerHandle").eulerAngles.z, 47f, 50f);
		Assert.InRange(Part("SpinCannonHandle").eulerAngles.z, 245f, 260f);
		Assert.InRange(Part("SwingCannon").eulerAngles.y, 235f, 245f);
		Assert.InRange(Part("CannonHandle").eulerAngles.y, 115f, 135f);
		Assert.InRange(Part("CannonCube").eulerAngles.x, 55f, 70f);

		GameHost.Wait(1f);
		// At 1.5 s the dropped and fallen blocks have come to rest, the gauge has reached x 6 and
		// the hammer 88 degrees.
		Near(new Vector3(8, 1, 330), Part("DropBlock").position);
		Near(new Vector3(0, 2, 470), Part("FallBlock").position);
		Assert.Equal(6f, Part("Gauge").position.x);
		Assert.Equal(88f, Part("HammerHandle").eulerAngles.z, 1);

		// The cylinder then rolls side to side, reaching about 8.5 each way within 1.5 s.
		Touch("CylinderTrigger");
		Ranges(1.5f, (() => Part("Cylinder").position.x, -8.5f, 8.5f));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACrashResetPutsDroppingBlocksBackAndTheirMovesStop()
	{
		Levels.Race(1);
		Touch("DropTrigger", "FallTrigger");
		GameHost.Wait(0.5f);
		GameHost.Find("DropTrigger").SendMessage("resetOnCrash");
		GameHost.Find("FallTrigger").SendMessage("ResetOnCrash");
		GameHost.Wait(1f);
		// 1 s after the reset, each block is back at its raised start, 30 and 10 high, so its move
		// has stopped.
		Near(new Vector3(8, 30, 330), Part("DropBlock").position);
		Near(new Vector3(0, 10, 470), Part("FallBlock").position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AForwardHammerKeepsSwingingDownAndBack()
	{
		Levels.Race(1);
		HammerEffect hammer = GameHost.Find("Hammer").GetComponent<HammerEffect>();
		// Switches the hammer to the forward swing before it is triggered.
		hammer.rotateLeft = false;
		hammer.rotateForward = true;
		Touch("HammerTrigger");
		GameHost.Wait(3.2f);   // one swing of 1 s, 1.2 s down, 0.5 s back, 0.5 s up
		Assert.Equal(Quaternion.identity, Part("HammerHandle").rotation);
		GameHost.Wait(0.5f);
		// 0.5 s into the next swing, the handle has pitched to between -30 and -50 on x.
		Assert.InRange(Signed(Part("HammerHandle").eulerAngles.x), -50f, -30f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HammersCannonsRollersAndDoorsSwingOnTheirOwnBetweenTheirLimits()
	{
		Levels.Race(1);
		// Four seconds with no trigger touched: each part must reach both of its limits on its
		// own.
		Ranges(4f,
			(() => Signed(Part("SwingHammer").eulerAngles.z), -40f, 40f),
			(() => Signed(Part("PingHammer").eulerAngles.z), -125f, 40f),
			(() => Quaternion.Angle(Quaternion.identity, Part("TurnCannon").rotation), 6f, 180f),
			(() => Part("SideRoller").position.x, -5f, 5f),
			(() => Part("SlidingDoor").localScale.x, 1f, 3f));
		// Any angle from identity shows that the handle turns.
		float turned = Quaternion.Angle(Part("RotatingHammerHandle").rotation, Quaternion.identity);
		Assert.True(turned > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GroundSpikesRiseMinesPopUpAndAMineExplodesIntoACrash()
	{
		Levels.Race(1);
		// At the start, the spike has risen and the mine is showing, while the ground marker is
		// hidden.
		Near(new Vector3(-6, 5, 600), Part("Spike(Clone)").position);
		Assert.False(Part("GroundMarker").GetComponent<MeshRenderer>().enabled);
		Assert.True(Part("Mine1").GetComponent<MeshRenderer>().enabled);
		Near(new Vector3(3, 0, 650), Part("Mine1").position);

		// Touching the mines hides the first child, adds an explosion as the fourth child and
		// kills the rider. The mines are gone within 2.1 s and the marker within 3 s more.
		Touch("Mines");
		Assert.False(Part("Mines").GetChild(0).gameObject.activeSelf);
		Assert.Equal("Explosion(Clone)", Part("Mines").GetChild(3).name);
		Assert.True(MovementController.instance.isDead);
		Levels.WaitFor(() => Gone("Mines"), 2.1f);
		Levels.WaitFor(() => Gone("GroundMarker"), 3f);
		Assert.True(GameManager.instance.gameOverFlag);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCarDrivesUpTheRoadAndStopsAtItsStopZone()
	{
		Levels.Race(1);
		Touch("CarZone");
		Transform car = Part("Car"), stop = Part("CarStop");
		float z = car.position.z;
		GameHost.Wait(1f);
		// The car covers 35 to 38 units in its first second.
		Assert.InRange(car.position.z - z, 35f, 38f);

		// Once the car is past its stop zone, touching the stop with the car halts it, so its z is
		// unchanged a second later.
		Levels.WaitFor(() => car.position.z >= stop.position.z, 10f);
		Assert.True(GameHost.Touch("CarStop", "Car"));
		z = car.position.z;
		GameHost.Wait(1f);
		Assert.Equal(z, car.position.z);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SceneryPlaysHidesShowsAndTurnsWhenTheRiderArrives()
	{
		Levels.Race(1);
		// All the scenery triggers at once, plus two touches made directly between pairs of
		// objects.
		Touch("GateTrigger", "HideTrigger", "SplashTrigger", "CrateTrigger", "HorrorZone", "CardZone", "PeekZone", "Seagulls", "DustZone");
		Engine.Touch(Part("Eagle").gameObject, Part("EagleBranch").gameObject, TouchKind.Enter);
		Engine.Touch(GameHost.Find("RollOn1"), Part("FlyDownZone").gameObject, TouchKind.Enter);
		Assert.Equal("Take 001", Part("Gate").GetComponent<Animation>().playing);
		Assert.Equal("CardAnim", Part("Cards").GetComponent<Animation>().playing);
		Assert.Contains("Seagull 003", SoundManager.instance.GetComponents<AudioSource>().SelectMany(a => a.PlayedClips));
		// The branch tilts to -20 at once, checked to two decimals.
		Assert.Equal(-20f, Signed(Part("Branch").localEulerAngles.x), 2);

		GameHost.Wait(0.6f);
		Assert.True(Gone("Billboard"));
		// 0.6 s later the billboard is gone, the splash shows, gravity is on for the crate and a
		// gull has a rigidbody.
		Assert.True(Part("Splash").gameObject.activeSelf);
		Assert.True(Part("Crate2").GetComponent<Rigidbody>().useGravity);
		Assert.NotNull(Part("Gull1").GetComponent<Rigidbody>());
		GameHost.Wait(1f);
		// By 1.6 s the two trees have reached ground level and the gulls are gone.
		Assert.Equal(0f, Part("HorrorTree1").position.y);
		Assert.Equal(0f, Part("HorrorTree2").position.y);
		Assert.True(Gone("Seagulls"));
		GameHost.Wait(2f);
		Assert.True(Gone("Dust"));
		Assert.True(Gone("Eagle"));
		// The three peek objects rest at 30, -30 and 60 degrees on z, rounded.
		Assert.Equal(new[] { 30f, -30f, 60f }, new[] { "Peek1", "Peek2", "Peek3" }.Select(p => (float)Math.Round(Signed(Part(p).eulerAngles.z))));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DolphinsLeapOverTheRoadToTheirOwnSide()
	{
		Levels.Race(1);
		Touch("DolphinZone", "DolphinZone2");
		GameHost.Wait(1f);
		// Both dolphins rise above 20 within a second. At 2.5 s they are down on opposite sides,
		// at x 164 and -164.
		Assert.True(Part("Dolphin1").position.y > 20 && Part("Dolphin2").position.y > 20);
		GameHost.Wait(1.5f);
		Near(new Vector3(164, -40, 960), Part("Dolphin1").position);
		Near(new Vector3(-164, -40, 970), Part("Dolphin2").position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CameraZonesShakeSlowAndBendTheView()
	{
		Levels.Race(1);
		Transform cam = CamController.instance.cam.transform;
		Touch("ShakeZone", "SlowZone", "BendZone");
		// The slow zone sets the time scale to 0.45 at once. The shake keeps the camera pitch
		// within about 0.4 either way, and the time scale is back to 1 after 0.6 s.
		Assert.Equal(0.45f, Time.timeScale);
		Ranges(0.6f, (() => Signed(cam.localEulerAngles.x), -0.4f, 0.4f));
		Assert.Equal(1f, Time.timeScale);

		GameHost.Wait(5f);
		Quaternion still = cam.localRotation;
		GameHost.Wait(0.5f);
		// 5 s later the shake has stopped, so the rotation is unchanged over half a second.
		Assert.Equal(still, cam.localRotation);
		CurvedWorld_Controller bend = GameHost.Find("CurvedWorld").GetComponent<CurvedWorld_Controller>();
		// The bend zone sets the bend and bias within these ranges and pivots on the camera.
		Assert.InRange(bend._V_CW_Bend_X, 3f, 5f);
		Assert.InRange(bend._V_CW_Bias_X, 1.2f, 2f);
		Assert.Same(cam, bend.pivotPoint);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BoostPadsLaunchAndSpinTheRiderAndTheSlowBoostMakesTheRoadGlow()
	{
		Levels.Race(1);
		Rigidbody rig = GameHost.Rider.GetComponent<Rigidbody>();
		Touch("SlowBoostPad");
		// The slow boost sets the forward speed to 120–122 at once. The road glow turns yellow by
		// 0.2 s and cyan by 2 s.
		Assert.InRange(rig.velocity.z, 120f, 122f);
		Material road = GameHost.Find("RoadGlow").GetComponent<MatColorChangeScript>().roadMat;
		GameHost.Wait(0.2f);
		Assert.Equal(Color.yellow, road.GetColor("_MKGlowTexColor"));
		GameHost.Wait(1.8f);
		Assert.Equal(Color.cyan, road.GetColor("_MKGlowTexColor"));

		float rest = Levels.Rider.position.y;
		Touch("BoostPad");
		// The jump pad lifts the rider off the ground and counts one jump.
		Assert.False(MovementController.instance.isGrounded);
		Assert.Equal(1, GameStatistics.Jump_X_times);
		Transform spin = MovementController.instance.bike_Rotate.transform;
		float high = 0, turned = 0;
		// Records the peak height and the largest spin while waiting for the landing.
		Levels.WaitFor(() =>
		{
			high = Math.Max(high, Levels.Rider.position.y);
			turned = Math.Max(turned, Quaternion.Angle(Quaternion.identity, spin.localRotation));
			return MovementController.instance.isGrounded;
		}, 5f);
		Assert.InRange(high, 40f, 70f);
		Assert.True(turned > 90);
		// Gravity and the game's air handling bring the rider back down where it took off: the landing's air-time bonus.
		Assert.Equal(rest, Levels.Rider.position.y);
		// The landing plays the drop animation, adds a splash under the bike and plays its sound.
		Assert.Equal("dropEffectBike", MovementController.instance.bikeAnimator.currentState);
		Assert.NotNull(MovementController.instance.bike.transform.Find("LandSplash(Clone)"));
		Assert.Contains("dolphin_splash", SoundManager.instance.GetComponents<AudioSource>().SelectMany(a => a.PlayedClips));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PropsAreKnockedAsideAndTakenAway()
	{
		Levels.Race(1);
		// One cone is knocked first, with a short wait before the other props.
		Touch("KnockedCone");
		GameHost.Wait(0.1f);
		Touch("Cone", "Fence", "BoxTrigger", "RockTrigger");
		// Each prop reacts at once: the cone is pushed forward at 70 to 100 and made solid, the
		// plank made light, the box pushed at 80 and the rock made very heavy.
		Assert.InRange(Part("Cone").GetComponent<Rigidbody>().velocity.z, 70f, 100f);
		Assert.False(Part("Cone").GetComponent<BoxCollider>().isTrigger);
		Assert.Equal(0.2f, Part("Plank2").GetComponent<Rigidbody>().mass);
		Assert.Equal(80f, Part("Box1").GetComponent<Rigidbody>().velocity.z, 1);
		Assert.Equal(10000f, Part("Rock").GetComponent<Rigidbody>().mass);

		GameHost.Wait(0.6f);
		// The planks fly forward by 0.6 s, the fence is removed by 1.6 s and the rock's rigidbody
		// by 3.1 s, all without killing the rider.
		Assert.True(Part("Plank1").GetComponent<Rigidbody>().velocity.z > 50);
		GameHost.Wait(1f);
		Assert.True(Gone("Fence"));
		GameHost.Wait(1.5f);
		Assert.Null(Part("Rock").GetComponent<Rigidbody>());
		Assert.False(MovementController.instance.isDead);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("Pothole", true)]
	[InlineData("Cliff", false)]
	public void FallsEndTheRace(string hole, bool ragdoll)
	{
		Levels.Race(2);
		// A coin is taken first, so the failed bonus is 2. A pothole shows the ragdoll dummy and a
		// cliff does not.
		Touch("Coin1", hole);
		Assert.True(GameManager.instance.gameOverFlag);
		Assert.Equal(ragdoll, MovementController.instance.dummy.activeSelf);
		Levels.WaitFor(() => UIManager.instance.gameOverScreen.activeSelf, 3f);
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("isLevelFailed"), PlayerPrefs.GetInt("levelFailedBonus")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSpawnerLaysEveryKindOfRoadWithCoinsAtItsSpawnPoints()
	{
		// Four draws of two kinds: a seed whose draws give both.
		Play.Fresh();
		// The seed is set before the start, so the spawner's draws follow it.
		UnityEngine.Random.InitState(2);
		GameHost.Start();
		Levels.WaitFor(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level1");
		Engine.Step();
		Transform[] roads = Enumerable.Range(0, 4).Select(i => GameHost.Find("Roads").transform.GetChild(i)).ToArray();
		// Four roads laid 487 apart from 0, with both kinds present.
		Assert.Equal(new[] { 0f, 487f, 974f, 1461f }, roads.Select(r => r.position.z));
		Assert.Equal(new[] { "RoadA(Clone)", "RoadB(Clone)" }, roads.Select(r => r.name).Distinct().OrderBy(n => n));
		// Each coin spot holds a ScoreCircle at exactly its position.
		foreach (Transform spot in roads.SelectMany(r => new[] { r.Find("CoinSpot1"), r.Find("CoinSpot2") }))
			Assert.Equal(spot.position, spot.Find("ScoreCircle(Clone)").position);

		// The looped scenery starts at 10400 and stays there over 2 s.
		Assert.Equal(10400f, Part("LoopedScenery").position.z);
		GameHost.Wait(2f);
		Assert.Equal(10400f, Part("LoopedScenery").position.z);
		Assert.Empty(Engine.Errors);
	}
}
