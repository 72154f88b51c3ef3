/*
 * Drives the boss level through its scripted stages: the intro camera, the back-collider attacks,
 * the rams, a missed pass and the sway at the turn. It does this by touching named triggers and
 * stepping the engine. Race puts every test at the same start. Ride advances time and keeps the
 * rider alive by touching coins, counted by the shared nextCoin, whenever the energy bar falls
 * under 0.3. That lets a test wait many seconds without the energy running out and ending the
 * race. Each test ends by asserting that the engine logged no errors.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class BossTests
{
	/// <summary>
	/// Number of the next coin that Ride or TakeCoin will touch. Coins are taken in order, Coin1,
	/// Coin2 and so on, and no coin name is touched twice within a test.
	/// </summary>
	static int nextCoin;

	/// <summary>Starts the boss level's race, the rider steered a little right of the road's centre.</summary>
	static void Race()
	{
		// Reset before the level loads, because a static counter keeps its value from one test to
		// the next.
		nextCoin = 1;
		Levels.Race(GameHost.BossLevel);
		// Three accepted drags of 30 to the right. RaceTests shows that five such drags put the
		// rider 1.5 to 3 units right, so three leave it a little right of centre.
		for (int i = 0; i < 3; i++) Assert.True(GameHost.Drag(30, 0));
		// A short wait before any test touches its first trigger.
		GameHost.Wait(0.2f);
	}

	/// <summary>Rides on for the given game time, taking the next coin whenever the energy runs low.</summary>
	static void Ride(float seconds)
	{
		// The deadline is read from realtimeSinceStartup. The 1e-5 slack keeps float rounding from
		// adding one more step at the end.
		float end = Time.realtimeSinceStartup + seconds;
		// Each pass either touches the next coin or steps the engine once, so a low bar is
		// refilled before the next step.
		while (Time.realtimeSinceStartup < end - 1e-5f)
			if (GameHost.Find("EnergyFill").transform.localScale.x < 0.3f) TakeCoin();
			else Engine.Step();
	}

	/// <summary>
	/// Asserts that the touch landed, then advances nextCoin so the next call takes the following
	/// coin.
	/// </summary>
	static void TakeCoin() => Assert.True(GameHost.Touch("Coin" + nextCoin++));

	static Transform Boss => LevelScene.Boss.transform;
	/// <summary>
	/// Fill amount of the first child image of the boss damage bar. It reads 2/3 after one scoring
	/// ram and 1/3 after two.
	/// </summary>
	static float Fill => UIManager.instance.BossDamageBarObj.transform.GetChild(0).GetComponent<Image>().fillAmount;
	/// <summary>
	/// Counts scene transforms whose name matches exactly. The tests use it to count spawned
	/// "(Clone)" projectiles and particles.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	/// <summary>
	/// Maps an Euler angle from 0..360 to -180..180, so a tilt to either side can be compared
	/// against a signed range. For example, 340 becomes -20.
	/// </summary>
	static float Angle(float degrees) => degrees > 180 ? degrees - 360 : degrees;

	[Fact]
	public void IntroShowsTheTurningBossInGrayscaleThenTheCameraReturnsAndTheFightBegins()
	{
		Race();
		Camera cam = CamController.instance.cam.GetComponent<Camera>();
		Transform figure = MovementController.instance.GrayScaleCamera.GetChild(0).GetChild(0);
		Transform rig = CamController.instance.transform;
		float camZ = rig.position.z;
		Assert.False(Levels.Active("GrayScaleCamera"));
		// Touching CamTransition starts the intro. Both image effects on the camera switch on, and
		// the grayscale camera replaces the transition trigger.
		Assert.True(GameHost.Touch("CamTransition"));
		Assert.True(cam.GetComponent<Grayscale>().enabled && cam.GetComponent<VignetteAndChromaticAberration>().enabled);
		Assert.True(Levels.Active("GrayScaleCamera"));
		Assert.False(Levels.Active("CamTransition"));

		// The boss figure turns toward 130 degrees for the first 3 s of its turn, whatever the session's age.
		Ride(1.4f);
		// At 1.4 s the figure is partway through its turn, between 90 and 130 degrees.
		Assert.InRange(figure.localEulerAngles.y, 90f, 130f);
		Ride(3f);
		// At 4.4 s in total, the camera rig has moved 180 to 210 units forward of its start, while
		// the boss still holds its start z.
		Assert.InRange(rig.position.z - camZ, 180f, 210f);
		Assert.Equal(LevelScene.BossZ, Boss.position.z);

		Ride(3.3f);
		// By 7.7 s the intro is over: both effects are off, the grayscale camera is hidden and the
		// figure has turned back to 0.
		Assert.False(cam.GetComponent<Grayscale>().enabled || cam.GetComponent<VignetteAndChromaticAberration>().enabled);
		Assert.False(Levels.Active("GrayScaleCamera"));
		Assert.Equal(0f, figure.localEulerAngles.y);
		// The rig ends between its start and the rider, at a height of 8.34 to two decimals.
		Assert.True(rig.position.z < Levels.Rider.position.z && rig.position.z > camZ);
		Assert.Equal(8.34f, rig.position.y, 2);
		Assert.True(UIManager.instance.BossDamageBarObj.activeSelf);
		Assert.True(BossMovement.instance.isStartMovement);
		Ride(1f);
		// One second after the fight begins, the boss has moved more than 30 units past its start.
		Assert.True(Boss.position.z > LevelScene.BossZ + 30);
		Assert.False(GameManager.instance.gameOverFlag);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BackColliderAttacksOnceRammedBallsWithTwoRamsLeftShotsWithOneAndRearms()
	{
		Race();
		BossTrigger back = BossMovement.instance.bt;
		// First attack, with no ram made yet. At 2.9 s no balls have spawned and the flag is still
		// set; by 3.1 s it has cleared.
		Assert.True(GameHost.Touch("BossBackCollider"));
		Ride(2.9f);
		Assert.Equal(0, Count("BossBall(Clone)"));
		Assert.True(back.BackColliderFlag);
		Ride(0.2f);
		Assert.False(back.BackColliderFlag);

		// One ram, then 1.8 s for the hit to play out before the back collider is touched again.
		Assert.True(GameHost.Touch("Boss"));
		Ride(1.8f);
		Assert.True(GameHost.Touch("BossBackCollider"));
		Ride(3.2f);
		// With two rams left, the attack throws three balls.
		Assert.Equal(3, Count("BossBall(Clone)"));
		Ride(2.5f);
		// The balls tip the bike. Its rotator is reparented under the wheelie pivot and tilted
		// below -10 degrees on x, read as a signed angle.
		Assert.Same(MovementController.instance.pc6_forWheelie, MovementController.instance.bike_Rotate.transform.parent);
		Assert.True(Angle(MovementController.instance.pc6_forWheelie.localEulerAngles.x) < -10);
		// This longer attack keeps the flag set at 5.7 s; it has cleared by 8.2 s.
		Assert.True(back.BackColliderFlag);
		Ride(2.5f);
		Assert.False(back.BackColliderFlag);

		// A second ram leaves one ram to go, and the next attack switches to shots. A WarningCube
		// shows at 3 s and the first shot follows at 3.5 s.
		Assert.True(GameHost.Touch("Boss"));
		Ride(1.8f);
		Assert.True(GameHost.Touch("BossBackCollider"));
		Ride(3f);
		Assert.True(Levels.Active("WarningCube"));
		Assert.Equal(0, Count("BossShot(Clone)"));
		Ride(0.5f);
		Assert.Equal(1, Count("BossShot(Clone)"));
		Ride(7f);
		// There are three shots by 10.5 s, each tagged "dead", and the three balls from the
		// earlier attack are still in the scene.
		Assert.Equal(3, Count("BossShot(Clone)"));
		Assert.Equal("dead", GameHost.Find("BossShot(Clone)").tag);
		Assert.Equal(3, Count("BossBall(Clone)"));

		// Touching a shot tagged "dead" kills the rider, and the game-over flag is set within 2 s.
		Assert.True(GameHost.Touch("BossShot(Clone)"));
		Levels.WaitFor(() => GameManager.instance.gameOverFlag, 2f);
		Assert.True(MovementController.instance.isDead);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThreeRamsScoreDrainTheBarJerkTheBossAndTheLastFlingsItsRagdollAndCompletesTheLevel()
	{
		Race();
		// Two of the three rams. Each pass checks one sound, the count of rams left, 1000 points
		// per ram, a sideways jerk of the boss and the bar.
		for (int ram = 1; ram <= 2; ram++)
		{
			// Counted before the ram, so the check after it is relative to the clips already
			// played.
			int played = SoundManager.instance.soundFx.PlayedClips.Count(c => c == "HitOpp");
			float x = Boss.position.x;
			// Two touches give one sound and one decrement, so the repeated touch scores nothing.
			Assert.True(GameHost.Touch("Boss"));
			Assert.True(GameHost.Touch("Boss"));
			Assert.Equal(played + 1, SoundManager.instance.soundFx.PlayedClips.Count(c => c == "HitOpp"));
			Assert.Equal(3 - ram, BossFight.instance.count_Die);
			Assert.Equal(1000 * ram, ScoreManager.getScore);
			Ride(1f);
			// The boss is pushed more than 1 unit left within a second. On failure the message
			// shows both x values.
			Assert.True(Boss.position.x < x - 1, Boss.position.x + " after " + x);
			Assert.Equal(1, Count("BossHitParticles(Clone)"));
			Ride(0.8f);
			// After 1.8 s the bar has drained to the remaining share, compared to one decimal: 2/3
			// after the first ram and 1/3 after the second.
			Assert.Equal((3 - ram) / 3f, Fill, 1);
		}
		// Two rams at 1000 points each.
		Assert.Equal("2000", Levels.Text("Score"));

		// The next coin is taken first. The third ram then kills the boss at once: the death flag,
		// the sound and first place are all set before any step.
		TakeCoin();
		Assert.True(GameHost.Touch("Boss"));
		Assert.True(BossFight.bossDiedFlag);
		Assert.Contains("bossDead", SoundManager.instance.soundFx.PlayedClips);
		Assert.Equal("1st", PlayerFacialExpressions.instance.playerPosText.text);
		Ride(0.5f);
		Rigidbody rag = GameHost.Find("BossRagdoll").GetComponent<Rigidbody>();
		// Launched at (0, 80, 280), it has been falling since.
		Assert.Equal((0f, 280f), (rag.velocity.x, rag.velocity.z));
		Assert.InRange(rag.velocity.y, 70f, 79f);
		// By then the ragdoll has flown more than 50 units past the boss, and the bike rolls on
		// forward at more than 10.
		Assert.True(rag.transform.position.z > Boss.position.z + 50);
		Assert.True(GameHost.Find("BossBike").GetComponent<Rigidbody>().velocity.z > 10);

		// The level completes within 0.9 s. The finish sign is placed 110 ahead of and 8 above the
		// rider.
		Levels.WaitFor(() => MovementController.instance.isLevelComplete, 0.9f);
		Assert.Equal(Levels.Rider.position + new Vector3(0, 8, 110), GameHost.Find("FinishSign").transform.position);
		Assert.Contains("Complete:Completed_Level_4", GameAnalytics.Events);
		Ride(1f);
		Assert.False(UIManager.instance.BossDamageBarObj.activeSelf);
		Levels.WaitFor(() => UIManager.instance.levelCompleteScreen.activeSelf, 10f);
		// The level score of 3004 is also saved as the best score, and the current and playing
		// levels move on to 5.
		Assert.Equal("$3004", Levels.Text("LevelScore"));
		Assert.Equal(new[] { 5, 5, 1, 3004 }, new[] { "currentLevel", "playingLevel", "isLevelComplete", "bestScore" }.Select(k => PlayerPrefs.GetInt(k)));
		Levels.WaitFor(() => LevelSelectionUImanager.instance.isFaded, 3f);
		// The map fades in showing 100, then FirstScene becomes the active scene.
		Assert.Equal("100 ", LevelSelectionUImanager.instance.percentageText.text);
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "FirstScene", 2f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RidingPastTheBossUnrammedTurnsTheCameraTheBossLungesAndTheRaceIsLost()
	{
		Race();
		// The intro runs its full course; 11 s covers it and the opening of the fight.
		Assert.True(GameHost.Touch("CamTransition"));
		Ride(11f);
		Assert.True(GameHost.Touch("BossTurnCollider"));   // the boss stops after its turn, and the rider rides past it
		// Passing the boss unrammed sets the missed flag within 4 s, with the rider more than 2.5
		// units ahead of it.
		Levels.WaitFor(() => MissedBossDashEffect.instance.missedFlag, 4f);
		Assert.True(Levels.Rider.position.z > Boss.position.z + 2.5f);
		float bossZ = Boss.position.z;
		Ride(1.35f);
		// 1.35 s later, the camera's parent has turned more than 30 degrees from identity.
		Assert.True(Quaternion.Angle(Quaternion.identity, CamController.instance.transform.parent.rotation) > 30f);
		Ride(0.5f);
		// The boss then lunges more than 2 units forward, and the rider is flung forward at more
		// than 1000 along z.
		Assert.True(Boss.position.z > bossZ + 2f);
		Assert.True(Levels.Rider.GetComponent<Rigidbody>().velocity.z > 1000f);
		// Only a start event and a fail event are logged, with no completion.
		Assert.Equal(new[] { "Start:Start_Level_4", "Fail:Failed_Level_4" }, GameAnalytics.Events);
		Levels.WaitFor(() => SceneManager.GetActiveScene().name == "FirstScene", 5f);
		Levels.WaitFor(() => LevelSelectionUImanager.instance.levelFailedUI.activeSelf, 5f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AtTheTurnTheBossSwaysLeftTiltsAndStraightensOnce()
	{
		Race();
		// Start x, used to measure the sway.
		float x = Boss.position.x;
		Assert.True(GameHost.Touch("BossTurnCollider"));
		Ride(0.9f);
		Transform body = GameHost.Find("BossBody").transform;
		// 0.9 s after the turn collider, the body tilts 15 to 25.5 degrees and the boss has moved
		// more than 2 units left.
		Assert.InRange(Angle(body.localEulerAngles.z), 15f, 25.5f);
		Assert.True(Boss.position.x < x - 2, Boss.position.x + " after " + x);
		Ride(0.5f);
		// By 1.4 s the tilt is back to exactly 0 while movement goes on; by 1.7 s movement has
		// stopped.
		Assert.Equal(0f, body.localEulerAngles.z);
		Assert.True(BossMovement.instance.isStartMovement);
		Ride(0.3f);
		Assert.False(BossMovement.instance.isStartMovement);

		x = Boss.position.x;
		// A second touch does nothing: no tilt and no change in x, so the sway runs once.
		Assert.True(GameHost.Touch("BossTurnCollider"));
		Ride(0.9f);
		Assert.Equal(0f, body.localEulerAngles.z);
		Assert.Equal(x, Boss.position.x);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALeftSwerveStraightensFromTheTiltItLeanedTo()
	{
		Race();
		// Builds a bare swerver with a child body, apart from the level's boss, to exercise the
		// left direction alone.
		BossMoveLeftRight swerve = Kit.Obj<BossMoveLeftRight>("Swerver");
		Transform body = Kit.Obj("SwerverBody", swerve.transform).transform;
		swerve.bossChild = body;
		swerve.GoLeft = true;
		// One step runs with GoLeft set before the turn-collider flag is raised.
		Engine.Step();
		swerve.isTurnColliderEnabled = true;
		Ride(1.95f);
		// At 1.95 s the body leans -20 to -25.5. 0.15 s later it has eased to between -25 and -10,
		// so it straightens gradually from the left lean instead of jumping.
		Assert.InRange(Angle(body.localEulerAngles.z), -25.5f, -20f);
		Ride(0.15f);
		Assert.InRange(Angle(body.localEulerAngles.z), -25f, -10f);
		Assert.Empty(Engine.Errors);
	}
}
