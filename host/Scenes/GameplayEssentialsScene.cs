// The host's build of the scene "Gameplay_Essentials" (in place of the engine's scene file), which
// each level loads additively: the leaderboard and achievement managers that report the race's
// results.
using UnityEngine;

public static class GameplayEssentialsScene
{
	public static void Build()
	{
		Kit.Obj<LocalGCManager>("LocalGCManager").leaderBoardId = "best_score";
		Kit.Obj<Achievement>("Achievement").acheivementsID = new[] { "crown_bronze", "crown_silver", "crown_gold", "crown_platinum", "crown_diamond" };
	}
}
