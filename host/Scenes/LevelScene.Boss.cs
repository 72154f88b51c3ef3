// The boss level's part of the level scene (built only for GameHost.BossLevel): the "CamTransition"
// trigger with the intro's focus shot (the grayscale view with the boss figure that turns), the boss
// that rides ahead, drops balls and fires and is rammed three times, its back collider that starts
// each attack, the turn and tiny-movement triggers, the damage bar's fill, the finish sign and the
// two instruction texts.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static partial class LevelScene
{
	/// <summary>Where the intro starts, where the boss waits, the turn, and the boss level's finish (past where the fight ends).</summary>
	public const int CamTransitionZ = 250, BossZ = 500, BossTurnZ = 1200, BossDistance = 20000;
	public static GameObject Boss;

	static void BuildBoss()
	{
		// The boss is the one ahead here: the rivals' slots stand past the boss level's finish.
		Game.levelDistance = BossDistance;
		foreach (Transform rival in Positions.opponents) rival.position += new Vector3(0, 0, BossDistance);

		// The intro: MovementController switches the grayscale and vignette on at "CamTransition" and
		// shows the focus shot, whose boss figure turns to the rider and back.
		GameObject camTransition = Kit.Obj("CamTransition", Track, new Vector3(0, 1, CamTransitionZ), typeof(BoxCollider), typeof(GrayScaleTrigger));
		Trigger(camTransition, "CamTransition");
		Cam.gameObject.AddComponent<Camera>();	// GrayScaleTrigger reads the camera on CamController's own object
		Cam.cam.GetComponent<Grayscale>().enabled = false;
		Cam.cam.GetComponent<VignetteAndChromaticAberration>().enabled = false;
		Transform focus = Kit.Obj("GrayScaleCamera", null, new Vector3(0, 1, BossZ)).transform;
		Rider.GetComponent<MovementController>().GrayScaleCamera = focus;
		Kit.Obj("LattuBoss", focus).tag = "LattuBoss";
		Kit.Obj<BossRotateCoroutine>("BossFigure", focus.GetChild(0));

		// The boss, under a parent at the origin (the centre of the road).
		Transform parent = Kit.Obj("BossParent").transform;
		Boss = Kit.Obj("Boss", parent, new Vector3(0, 1, BossZ), typeof(SphereCollider));
		Boss.tag = "Boss";
		Transform b = Boss.transform;
		GameObject body = Kit.Obj("BossBody", b);
		GameObject face = Kit.Obj("BossFace", body.transform);
		GameObject rag = Kit.Obj("BossRagdoll", b);
		rag.SetActive(false);

		BossFight fight = Boss.AddComponent<BossFight>();
		fight.bossHitMultiplier = 2;
		fight.finishSign = Kit.Obj("FinishSign", Track).transform;
		Kit.Image("BossDamageFill", UI.BossDamageBarObj.transform);

		BossHitEffect hit = Boss.AddComponent<BossHitEffect>();
		hit.boss = body.transform;
		hit.mainEnemy = body;
		hit.enemyRag = rag;
		hit.enemyParent = parent;
		hit.bikeRagdoll = Kit.Obj("BossBike", b).transform;
		hit.boss_hitParticles = Kit.Prefab(Kit.Obj("BossHitParticles", null, typeof(ParticleSystem)));
		hit.boss_smokeParticles = Kit.Prefab(Kit.Obj("BossSmoke", null, typeof(ParticleSystem)));

		ThrowObstacles thrower = Boss.AddComponent<ThrowObstacles>();
		Transform pivot = Kit.Obj("ShotPivot", b).transform;
		Kit.SetField(thrower, "spawnPoint_Pivot", pivot);
		Kit.SetField(thrower, "spawnPoint", Kit.Obj("ShotPoint", pivot, new Vector3(0, 0, 3)).transform);
		thrower.ObstaclePrefabs = new[] { Kit.Prefab(Kit.Obj("BossBall", null, typeof(SphereCollider))).transform };
		GameObject shot = Kit.Obj("BossShot", null, typeof(SphereCollider));
		Kit.Obj("ShotTrail", shot.transform, typeof(ParticleSystem));
		thrower.bulletPrefabs = new[] { Kit.Prefab(shot).transform };
		thrower.warningCube = Kit.Obj<MeshRenderer>("WarningCube", b);
		thrower.warningCube.gameObject.SetActive(false);

		// The collider behind the boss that starts an attack when the rider comes up behind it.
		GameObject back = Trigger(Kit.Obj("BossBackCollider", b, new Vector3(0, 0, -40), typeof(BoxCollider)), "StartMovement");
		BossMovement move = Boss.AddComponent<BossMovement>();
		move.distanceBetween = 250;
		move.obstacleThrow = thrower;
		move.bt = back.AddComponent<BossTrigger>();

		BossTurnMovement turn = Boss.AddComponent<BossTurnMovement>();
		turn.bossGameObject = b;
		turn.bossChildObj = body.transform;
		turn.GoLeft = true;
		Trigger(Kit.Obj("BossTurnCollider", Track, new Vector3(0, 1, BossTurnZ), typeof(BoxCollider), typeof(TurnIfTriggered)), "BossTurnCollider");

		Boss.AddComponent<MissedBossDashEffect>();
		Kit.Obj<IntroduceBossScript>("BossIntro").boss = b;

		// Where the boss, passing through, slips aside and its portal particles go out.
		BossNaughtyAnim naughty = Trigger(Kit.Obj("TinyMovement", Track, new Vector3(0, 1, BossTurnZ + 400), typeof(BoxCollider)), "TinyMovement")
			.AddComponent<BossNaughtyAnim>();
		naughty.boss = b;
		naughty.targetPos = Kit.Obj("TinyMovementTarget", Track, new Vector3(6, 1, BossTurnZ + 600)).transform;
		naughty.PortalParticleObj = Kit.Obj("BossPortal", b, typeof(ParticleSystem)).transform;
		naughty.facialObj = face.transform;

		BossLevelTextEffect texts = Kit.UI("BossInstructions", GameplayUI).AddComponent<BossLevelTextEffect>();
		texts.instructionText = new[] { Kit.Text("BossInstruction1", texts.transform, "Catch the boss!"),
			Kit.Text("BossInstruction2", texts.transform, "Ram it three times") };
		texts.instructionText[1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}
}
