// The level scenes' rivals: CheckPositionManager with four rival slots and the five-row rank board.
// The slots stand past the finish, where the race never reaches them.
using UnityEngine;
using UnityEngine.UI;

public static partial class LevelScene
{
	public const int RivalCount = 4;
	public static CheckPositionManager Positions;
	public static RankPalletsManager RankBoard;

	static void BuildRivals()
	{
		Positions = Kit.Obj<CheckPositionManager>("CheckPositionManager");
		Positions.opponents = new Transform[RivalCount];
		for (int i = 0; i < RivalCount; i++)
			Positions.opponents[i] = RivalSlot("Rival" + (i + 1), new Vector3(-9 + 6 * i, 1, Distance + 200 + 20 * i));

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

	/// <summary>A rival slot: its body, the RollOn trigger the rider rams, and its name and place plates.</summary>
	static Transform RivalSlot(string name, Vector3 position)
	{
		GameObject slot = Kit.Obj(name, null, position, typeof(Rigidbody));
		slot.GetComponent<Rigidbody>().isKinematic = true;
		OpponentMovement move = slot.AddComponent<OpponentMovement>();
		MissedOppDashEffect missed = slot.AddComponent<MissedOppDashEffect>();
		GameObject body = Kit.Obj("Body", slot.transform, typeof(Animation));
		missed.enemyAnim = body.GetComponent<Animation>();
		missed.enemyParticles = Kit.Obj("Particles", slot.transform, typeof(ParticleSystem));

		GameObject roll = Kit.Obj("RollOn", slot.transform, typeof(SphereCollider));
		roll.tag = "Opponent";
		roll.GetComponent<Collider>().isTrigger = true;
		missed.oppRollon = roll.AddComponent<RollOn>();
		missed.oppRollon.mainEnemy = body;
		missed.oppRollon.enemyRag = Kit.Obj("Ragdoll", slot.transform, typeof(Rigidbody));
		missed.oppRollon.sparkParticle = Kit.Obj("Spark", slot.transform, typeof(ParticleSystem)).transform;
		missed.oppRollon.enemyParent = slot.transform;
		missed.oppRollon.enemyHitParticlePrefab = new GameObject[0];

		move.oppAssignedNameObj = Kit.Obj<TextMesh>("OppName", slot.transform).gameObject;
		move.oppAssignedNameObj.tag = "OppName";
		move.oppAssignedNoObj = Kit.Obj<TextMesh>("OppPosition", slot.transform).gameObject;
		move.oppAssignedNoObj.tag = "OppPositionNo";
		return slot.transform;
	}
}
