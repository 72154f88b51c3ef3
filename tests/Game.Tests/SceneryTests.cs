/*
 * Checks the level's moving scenery, glow, water, belt and firework light, the rider's visuals,
 * the levels map and the missions grid. Scenery tests record start values, wait a fixed simulated
 * time, and compare the change with a rate times that time. Small helpers find objects by name and
 * compare vectors by distance. Mission tests seed levelUnlockStatus, a colon-separated list of one
 * status number per level, then read the texture names the grid or map shows and the scene a tap
 * loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneryTests
{
	static Transform T(string name) => GameHost.Find(name).transform;
	static Color Glow() => T("GlowSign").GetComponent<Renderer>().material.GetColor("_MKGlowTexColor");
	static float Intensity(string name) => T(name).GetComponent<Light>().intensity;
	/// <summary>
	/// The failure message prints both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) => Assert.True(Vector3.Distance(expected, actual) < within, expected + " != " + actual);
	/// <summary>
	/// Euler angles come back in 0..360, so Signed turns 340 into -20, letting a small tilt either
	/// way be compared with zero.
	/// </summary>
	static float Signed(float angle) => angle > 180f ? angle - 360f : angle;
	static Texture Slot(int n) => T("MapLevel" + n).GetComponent<RawImage>().texture;

	/// <summary>Opens a level with the mission statuses saved ("2:2:1:..."), as a later start of the game finds them.</summary>
	static void OpenWithMissions(string statuses)
	{
		// Only levelUnlockStatus is seeded before the start, and the wait holds until Level1 is
		// the active scene.
		Play.Fresh();
		PlayerPrefs.SetString("levelUnlockStatus", statuses);
		GameHost.Start();
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level1");
		Engine.Step();
	}

	[Fact]
	public void SceneryTurnsMovesAndFollowsTheRiderFrameByFrame()
	{
		Levels.Open(1);
		// The plane is measured as an offset from its pivot, so the later checks test a 15 degree
		// turn in 0.5 s (30 per second) at a radius of 40.
		Vector3 pivot = T("AeroplanePivot").position, plane = T("Aeroplane").position - pivot;
		float mill = T("Windmill").eulerAngles.y, fan = T("Fan").eulerAngles.z, balloon = T("Balloon").position.y;
		Vector3 lattu = T("Lattu").position, car = T("ReverseCar").position;
		GameHost.Wait(0.5f);
		Assert.Equal(15f, Vector3.Angle(plane, T("Aeroplane").position - pivot), 0.5f);
		Assert.Equal(40f, (T("Aeroplane").position - pivot).magnitude, 0.1f);
		// In 0.5 s the windmill turns 135 and the fan 50 degrees, and the balloon rises 60: rates
		// of 270 and 100 degrees and 120 units per second.
		Assert.Equal(mill + 135f, T("Windmill").eulerAngles.y, 0.5f);
		Assert.Equal(fan + 50f, T("Fan").eulerAngles.z, 0.5f);
		Assert.Equal(balloon + 60f, T("Balloon").position.y, 0.5f);
		// The top moves 2.5 along both x and z, and the car moves 10 along z: rates of 5 and 20
		// per second.
		Near(lattu + new Vector3(2.5f, 0, 2.5f), T("Lattu").position);
		Assert.Equal(car.z + 10f, T("ReverseCar").position.z, 0.1f);
		Near(new Vector3(345, 270, 0), T("Dolphin").localEulerAngles);
		Assert.InRange(T("SharkLoop").eulerAngles.z, 30f, 65f);
		Assert.All(Enumerable.Range(1, 7), i => Assert.Equal(90f, T("Feather" + i).eulerAngles.z, 0.1f));
		Assert.All(T("StreetLamps").GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
		// RockCamera faces the large rock, so its forward equals the unit vector towards it.
		Near((T("RockLarge").position - T("RockCamera").position).normalized, T("RockCamera").forward);

		// ReverseZone1 tilts the car to 340 on x; ReverseZone4 leaves it level, turned to 90 on y.
		Engine.Touch(T("ReverseCar").gameObject, T("ReverseZone1").gameObject, TouchKind.Enter);
		Assert.Equal(340f, T("ReverseCar").eulerAngles.x, 0.1f);
		Engine.Touch(T("ReverseCar").gameObject, T("ReverseZone4").gameObject, TouchKind.Enter);
		Near(new Vector3(0, 90, 0), T("ReverseCar").eulerAngles);

		GameHost.Wait(2.5f);
		// After 2.5 s more, RiderMarker sits on the rider, TrackLight shares its z, and
		// StartConfetti is gone.
		Near(Levels.Rider.position, T("RiderMarker").position);
		Assert.Equal(Levels.Rider.position.z, T("TrackLight").position.z);
		Assert.Null(GameHost.Find("StartConfetti"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GlowWaterBeltAndFireworkLightChangeAsTheirCodeSays()
	{
		Levels.Open(1);
		// belt is the Material object itself, so later offsets and the reset after Reopen are read
		// straight from it.
		Material belt = T("Conveyor").GetComponent<MatOffsetManipulator>().targetMat;
		float offset = belt.mainTextureOffset.x;
		GameHost.Wait(0.5f);
		// At 0.5 s the glow is mostly red; by 1.5 s its blue is above 0.8.
		Assert.True(Glow().r > 0.6f && Glow().b < 0.4f, Glow().ToString());
		// FireworkLight is about 1 at 0.5 s and 2 at 1.5 s, then falls to 0.05–0.5 by 3.1 s.
		Assert.Equal(1f, Intensity("FireworkLight"), 0.05f);
		GameHost.Wait(1f);
		Assert.True(Glow().b > 0.8f, Glow().ToString());
		Assert.Equal(2f, Intensity("FireworkLight"));
		// The offset moved 0.09 in 1.5 s, which is 0.06 per second.
		Assert.Equal(offset + 0.09f, belt.mainTextureOffset.x, 0.0005f);
		Vector4 water = T("Water").GetComponent<Renderer>().material.GetVector("_WaveAndDistance");
		Assert.True(water.x > 12f);
		// x has risen above 12 by exactly as much as y has fallen below 3.6, so the two move at
		// equal rates in opposite directions.
		Assert.Equal(water.x - 12f, 3.6f - water.y, 0.0001f);
		GameHost.Wait(1.6f);
		Assert.InRange(Intensity("FireworkLight"), 0.05f, 0.5f);

		Levels.Reopen();
		Assert.Equal(Vector2.zero, belt.mainTextureOffset);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RiderVisualsLeanSpinShadeAndFollowTheRideUntilTheCrash()
	{
		Levels.Race(1);
		Transform bike = T("MotorCycle"), plate = T("NamePlate"), cam = LevelScene.Cam.cam.transform;
		Animation body = T("PlayerMainBody").GetComponent<Animation>();
		// At the start the body plays RIDING at speed 0.25, the bike faces 270, the plate at scale
		// 0.1 faces the camera, and the sun shaft is 16 above the camera.
		Assert.Equal(("RIDING", 0.25f), (body.playing, body["RIDING"].speed));
		Near(new Vector3(0, 270, 0), bike.eulerAngles, 0.5f);
		Assert.InRange(T("Shadow").localPosition.x, -0.3f, -0.25f);
		Assert.Equal(0.1f, plate.localScale.x, 0.01f);
		Near((cam.position - plate.position).normalized, plate.forward);
		Assert.Equal(cam.position.y + 16f, T("SunShaft").position.y, 0.5f);
		float wheel = T("MotorCycleFrontWheel").localEulerAngles.z;
		GameHost.Wait(0.1f);
		// The front wheel turns 10 degrees in 0.1 s, which is 100 per second.
		Assert.Equal(wheel + 10f, T("MotorCycleFrontWheel").localEulerAngles.z, 0.5f);

		while (Levels.Rider.position.x < 5f) GameHost.Drag(40, 0);
		// After dragging right past x 5, the bike leans 5 to 20 degrees on x and the plate grows
		// to 0.115.
		GameHost.Wait(0.2f);
		Assert.InRange(bike.eulerAngles.x, 5f, 20f);
		Assert.Equal(0.115f, plate.localScale.x, 0.005f);
		GameHost.Touch("Coin1");
		GameHost.Touch("Coin2");
		// After two coins, only MultiplierEffect2 exists among effects 2 to 7.
		Assert.Equal(new[] { true, false, false, false, false, false }, Enumerable.Range(2, 6).Select(i => GameHost.Find("MultiplierEffect" + i) != null));

		Assert.True(GameHost.Touch("Barrier"));
		// One step after the barrier crash is enough for the sun shaft to be removed.
		Engine.Step();
		Assert.Null(GameHost.Find("SunShaft"));
		Rigidbody dummy = T("Dummy").GetComponent<Rigidbody>();
		float z = dummy.velocity.z;
		Engine.Touch(dummy.gameObject, LevelScene.Ground.gameObject, TouchKind.Enter);
		Engine.Touch(dummy.gameObject, LevelScene.Ground.gameObject, TouchKind.Enter);
		// The two ground touches together leave the dummy's z velocity 2500 higher.
		Assert.Equal(z + 2500f, dummy.velocity.z, 0.1f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachKindOfVehicleSteersOrLeansWithTheSidewaysSpeed()
	{
		// The tri-bike and the car turn their front tyres, the two body kinds lean the rider.
		foreach (var (player, part, axis, lean) in new[] { (2, "FrontTyre", 1, 20f), (3, "FrontLeftTyre", 1, 20f), (4, "PlayerMainBody", 0, 20f), (5, "PlayerMainBody", 2, -20f) })
		{
			// Axis 0, 1 or 2 is x, y or z. The part starts straight, and after the drag its signed
			// angle divided by lean must be 0.2 to 1, so player 5 tilts negative, as far as -20.
			Levels.Race(1, ("selectedPlayer", player));
			Assert.Equal(0f, Signed(T(part).eulerAngles[axis]), 0.5f);
			while (Levels.Rider.position.x < 5f) GameHost.Drag(40, 0);
			GameHost.Wait(0.2f);
			Assert.InRange(Signed(T(part).eulerAngles[axis]) / lean, 0.2f, 1f);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnTheBossLevelTheRiderRollsOnceAndItsParticlesGoOut()
	{
		Levels.Open(GameHost.BossLevel);
		Animation roll = T("RollAnimation").GetComponent<Animation>();
		// The roll clip plays at speed 4.8, and its particles are off by 1.6 s.
		Assert.Equal(("Take 001", 4.8f), (roll.playing, roll["Take 001"].speed));
		Assert.True(Levels.Active("RollParticles"));
		GameHost.Wait(1.6f);
		Assert.False(Levels.Active("RollParticles"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoneyCoinStopsAtItsLimitBesideALongSum()
	{
		Levels.Open(1, ("money", 12345678));
		// The map test's formula would give 200 − 8×12×1.7 = 36.8 for eight digits, but the coin
		// stops at 50.
		Assert.Equal(50f, T("MoneyCoin").GetComponent<RectTransform>().anchoredPosition.x, 0.01f);
	}

	[Fact]
	public void MapMarksTheLevelsBeforeTheOnePlayedWalksToItAndLoadsIt()
	{
		Levels.Open(3, ("GotStars_1", 3), ("GotStars_2", 1), ("money", 1234));
		Assert.Equal("$1234", Levels.Text("Money"));
		// With four digits: 200 − 4×12×1.7 = 118.4.
		Assert.Equal(200f - 4 * 12 * 1.7f, T("MoneyCoin").GetComponent<RectTransform>().anchoredPosition.x, 0.01f);

		Assert.True(GameHost.Tap("LevelsMapButton"));
		LevelsMap map = UnityEngine.Object.FindObjectOfType<LevelsMap>();
		Assert.Equal(new[] { "LevelCompleted", "LevelCompleted", "LevelNormal", "LevelNormal" }, Enumerable.Range(1, 4).Select(n => Slot(n).name));
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(n => Levels.Active("MapStar" + n)));
		Assert.Equal(("3", "1", "3"), (Levels.Text("MapStars1"), Levels.Text("MapStars2"), Levels.Text("MapLevelNumber3")));
		// After 2 s the marker has walked to level 3, whose slot now reads completed; the map then
		// closes within 3 s and Level3 loads.
		GameHost.Wait(2f);
		Near(T("MapLevel3").position, T("MapMarker").position);
		Assert.Equal("LevelCompleted", Slot(3).name);
		Assert.True(Levels.Active("MapEffect"));
		Levels.WaitFor(() => map == null, 3f);
		Assert.Equal("Level3", SceneManager.GetActiveScene().name);
		Assert.True(Levels.Active("MainScreenCanvas"));

		// On the second loop level 6 is the first level scene again.
		Levels.Open(1, ("loopCount", 1), ("playingLevel", 6));
		// With loopCount 1 and playingLevel 6, slot 5 is completed and slot 6 normal, and the map
		// loads Level1.
		Assert.True(GameHost.Tap("LevelsMapButton"));
		map = UnityEngine.Object.FindObjectOfType<LevelsMap>();
		Assert.Equal(new[] { "LevelCompleted", "LevelNormal" }, new[] { 5, 6 }.Select(n => Slot(n).name));
		Levels.WaitFor(() => map == null, 5f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MissionGridShowsEachLevelsStatusAndLoadsOnlyUnlockedOnes()
	{
		// Five statuses followed by 25 zeros make 30 levels. The grid shows 2 as completed, 1 as
		// new, 3 as failed and 0 as locked.
		OpenWithMissions("2:2:1:3:0:" + string.Concat(Enumerable.Repeat("0:", 25)));
		Assert.True(GameHost.Tap("MissionsButton"));
		Assert.Equal(new[] { "MissionCompleted", "MissionCompleted", "MissionNew", "MissionFailed", "MissionLocked" },
			Enumerable.Range(1, 5).Select(n => T("Mission" + n).GetComponent<RawImage>().texture.name));
		// Tapping locked Mission5 keeps Level1 active, while Mission3 loads Level3.
		Assert.True(GameHost.Tap("Mission5"));
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.True(GameHost.Tap("Mission3"));
		Assert.Equal("Level3", SceneManager.GetActiveScene().name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FinishingTheChosenMissionUnlocksTheNextAndLosingOneMarksItFailed()
	{
		Levels.Open(1);
		Assert.True(GameHost.Tap("MissionsButton"));
		Assert.True(GameHost.Tap("Mission1"));
		GameHost.Wait(1f);
		RaceTests.RideToTheEnd();
		Levels.WaitFor(() => Levels.Active("LC_Collect"), 10f);
		Assert.True(GameHost.Tap("LC_Collect"));
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level2", 30f);
		Scene home = SceneManager.GetActiveScene();
		Assert.True(GameHost.Tap("MissionsButton"));
		Assert.True(GameHost.Tap("Mission3"));
		// From Level2, Mission3 is still locked and leaves the same scene, while Mission2 loads a
		// new one.
		Assert.True(SceneManager.GetActiveScene() == home);
		Assert.True(GameHost.Tap("Mission2"));
		Assert.True(SceneManager.GetActiveScene() != home);
		GameHost.Wait(1f);

		Assert.True(GameHost.Touch("Barrier"));
		Levels.WaitFor(() => Levels.Active("LF_Collect"), 10f);
		Assert.True(GameHost.Tap("LF_Collect"));
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "Level2", 30f);
		Assert.True(GameHost.Tap("MissionsButton"));
		// A crash followed by LF_Collect marks mission 2 as failed.
		Assert.Equal("MissionFailed", T("Mission2").GetComponent<RawImage>().texture.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FinishingAMissionKeepsTheNextOneCompletedWhenItWasDoneAhead()
	{
		// Finishing mission 3 turns its 1 into 2 and keeps mission 4's 2, done ahead, instead of
		// lowering it to 1; the rest stay unchanged.
		OpenWithMissions("2:2:1:2:1:0:1:" + string.Concat(Enumerable.Repeat("0:", 23)));
		Assert.True(GameHost.Tap("MissionsButton"));
		Assert.True(GameHost.Tap("Mission3"));
		GameHost.Wait(1f);
		RaceTests.RideToTheEnd();
		Assert.StartsWith("2:2:2:2:1:0:1:0:", PlayerPrefs.GetString("levelUnlockStatus"));
	}

	[Fact]
	public void RivalsSteerJumpAndGainOrLoseABodyAtTheTrackTriggers()
	{
		Levels.Race(1);
		Transform first = LevelScene.Positions.opponents[0], second = LevelScene.Positions.opponents[1], fourth = LevelScene.Positions.opponents[3];
		GameObject roll1 = first.Find("RollOn1").gameObject, roll2 = second.Find("RollOn2").gameObject;
		// The rivals' RollOn objects are touched against track zones: RivalZigZag for the first
		// and RivalDodge for the fourth, after Start4. The second rival itself touches RivalJump.
		Engine.Touch(roll1, GameHost.Find("RivalZigZag"), TouchKind.Enter);
		Assert.True(GameHost.Touch("RivalJump", "Rival2"));
		Assert.True(GameHost.Touch("Start4"));   // the fourth rival rides, so that it can swerve
		Engine.Touch(fourth.Find("RollOn4").gameObject, GameHost.Find("RivalDodge"), TouchKind.Enter);
		GameHost.Wait(0.6f);
		// 0.6 s after the jump the second rival is above y 20. By 3.1 s it is within 1 of
		// RivalJumpLanding's z, the first has moved to x 5.5–6, and the fourth to x -8 to -3.
		Assert.True(second.position.y > 20f, second.position.ToString());
		GameHost.Wait(2.5f);
		Assert.InRange(first.position.x, 5.5f, 6f);
		Assert.InRange(fourth.position.x, -8f, -3f);
		Assert.Equal(T("RivalJumpLanding").position.z, second.position.z, 1f);

		Engine.Touch(roll1, GameHost.Find("RivalAddBody"), TouchKind.Enter);
		Engine.Touch(roll2, GameHost.Find("RivalAddBody"), TouchKind.Enter);
		// RivalAddBody gives the first rival's RollOn a Rigidbody with rotation frozen, but gives
		// the second none.
		Assert.Equal(RigidbodyConstraints.FreezeRotation, roll1.GetComponent<Rigidbody>().constraints);
		Assert.Null(roll2.GetComponent<Rigidbody>());
		Engine.Touch(roll1, GameHost.Find("RivalRemoveBody"), TouchKind.Enter);
		// The removed body is checked only after a step because Unity's Destroy takes effect at
		// the end of the frame.
		Engine.Step();
		Assert.Null(roll1.GetComponent<Rigidbody>());
		Assert.Empty(Engine.Errors);
	}
}
