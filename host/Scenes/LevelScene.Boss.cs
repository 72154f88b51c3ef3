// The boss level's boss, in the plainest form the race needs: the object MovementController looks
// up by its tag "LattuBoss".
using UnityEngine;

public static partial class LevelScene
{
	static void BuildBoss()
	{
		GameObject boss = Kit.Obj("LattuBoss", null, new Vector3(0, 1, Distance + 200));
		boss.tag = "LattuBoss";
		Kit.Obj("BossBody", boss.transform);
	}
}
