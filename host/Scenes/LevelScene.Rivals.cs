// The level scenes' rivals: CheckPositionManager with four rival slots along the track, the bikes
// OpponentInitializer puts on them, the triggers that start, slow down and hide them, the tutorial
// badges on the way to the first one, and the five-row rank board.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class LevelScene
{
	public const int RivalCount = 4;
	/// <summary>
	/// Where the rivals stand on the track, "Rival1" (the one in last place) first: two before each of
	/// the last two coins, more than a second's ride apart, as a ram's rank and energy updates are
	/// locked for that long.
	/// </summary>
	public static readonly Vector3[] RivalAt = { new Vector3(-4, 1, 850), new Vector3(4, 1, 960), new Vector3(-4, 1, 1100), new Vector3(4, 1, 1220) };
	public static CheckPositionManager Positions;
	public static RankPalletsManager RankBoard;

	static void BuildRivals()
	{
		Positions = Kit.Obj<CheckPositionManager>("CheckPositionManager");
		Positions.opponents = new Transform[RivalCount];
		var bikes = Kit.Obj<OpponentInitializer>("OpponentInitializer");
		bikes.enemyPrefabs = new List<GameObject>();
		for (int i = 0; i < Characters.Count; i++)
			bikes.enemyPrefabs.Add(Kit.Prefab(BikePrefab("Rival_" + Characters.Data[i].name)));
		GameObject hitParticle = Kit.Prefab(Kit.Obj("HitParticle", null, typeof(ParticleSystem)));
		for (int i = 0; i < RivalCount; i++)
			Positions.opponents[i] = RivalSlot(i + 1, RivalAt[i], hitParticle);
		// On the way to the first rival: the badge for a rider who missed a rival in the last race, and the first loop's hit badge.
		Transform first = Positions.opponents[0];
		RivalTrigger<FirstOpponentMissed>("FirstOpponentMissed", Track, RivalAt[0] - new Vector3(0, 0, 80), "Untagged").HitBadge = Kit.Obj("MissedBadge", first, new Vector3(0, 4, 0)).transform;
		RivalTrigger<HitBadgeScript>("HitMeCollider", Track, RivalAt[0] - new Vector3(0, 0, 70), "HitMeCollider").HitBadge = Kit.Obj("HitMeBadge", first, new Vector3(0, 4, 0)).transform;

		GameObject board = Kit.UI("RankBoard", GameCanvas);
		RankBoard = board.AddComponent<RankPalletsManager>();
		RankBoard.snoLabels = new Text[5];
		RankBoard.positionLabels = new Text[5];
		RankBoard.nameLabels = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			Transform row = Kit.Image("RankRow" + (i + 1), board.transform).transform;
			RankBoard.snoLabels[i] = Kit.Text("RankSno" + (i + 1), row);
			RankBoard.positionLabels[i] = Kit.Text("RankPosition" + (i + 1), row);
			RankBoard.nameLabels[i] = Kit.Text("RankName" + (i + 1), row);
		}
		UI.RankPalletsObj = board;
	}

	/// <summary>
	/// Rival n: the slot that moves, the RollOn the rider rams ("RollOnN"), its name and place plates,
	/// its start trigger on the track ("StartN"), and the far, near and "DieTime" triggers it carries
	/// ("FarN", "NearN", "DieTimeN"). The first rival's far trigger brings the tutorial slow motion.
	/// </summary>
	static Transform RivalSlot(int n, Vector3 position, GameObject hitParticle)
	{
		GameObject slot = Kit.Obj("Rival" + n, null, position, typeof(Rigidbody));
		// OpponentMovement reads the track's triggers only on a rival tagged "Opponent".
		slot.tag = "Opponent";
		slot.GetComponent<Rigidbody>().isKinematic = true;
		OpponentMovement move = slot.AddComponent<OpponentMovement>();
		MissedOppDashEffect missed = slot.AddComponent<MissedOppDashEffect>();

		GameObject roll = Trigger(Kit.Obj("RollOn" + n, slot.transform, typeof(SphereCollider)), "Opponent");
		missed.oppRollon = roll.AddComponent<RollOn>();
		missed.oppRollon.sparkParticle = Kit.Obj("Spark", slot.transform, typeof(ParticleSystem)).transform;
		missed.oppRollon.enemyParent = slot.transform;
		missed.oppRollon.enemyHitParticlePrefab = new[] { hitParticle };

		move.oppAssignedNameObj = Kit.Obj<TextMesh>("OppName", slot.transform).gameObject;
		move.oppAssignedNameObj.tag = "OppName";
		move.oppAssignedNoObj = Kit.Obj<TextMesh>("OppPositionNo", slot.transform).gameObject;
		move.oppAssignedNoObj.tag = "OppPositionNo";

		RivalTrigger<MovementIfTriggered>("Start" + n, Track, position - new Vector3(0, 0, 60), "StartMovement").oppMovScript = move;
		RivalTrigger<MovementIfTriggered>("DieTime" + n, slot.transform, new Vector3(0, 0, 10), "DieTime").oppMovScript = move;
		OppHorizontalMovement far = RivalTrigger<OppHorizontalMovement>("Far" + n, slot.transform, new Vector3(0, 0, -40), "OppFarCollider");
		OppHorizontalMovement near = RivalTrigger<OppHorizontalMovement>("Near" + n, slot.transform, new Vector3(0, 0, -15), "OppNearCollider");
		far.oppMovScript = near.oppMovScript = move;
		if (n == 1)
		{
			TimeScaleTriggerScript slow = far.gameObject.AddComponent<TimeScaleTriggerScript>();
			slow.oppMovScript = move;
			slow.HitBadge = Kit.Obj("HitBadge", slot.transform, new Vector3(0, 4, 0)).transform;
			// The TriggerScript that every far trigger reaches for.
			near.gameObject.AddComponent<TriggerScript>();
		}
		return slot.transform;
	}

	static T RivalTrigger<T>(string name, Transform parent, Vector3 position, string tag) where T : Component
	{
		GameObject go = Trigger(Kit.Obj(name, parent, position, typeof(BoxCollider)), tag);
		return go.AddComponent<T>();
	}
}
