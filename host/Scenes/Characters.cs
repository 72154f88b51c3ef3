// The game's characters (the PlayerData prefabs that PlayerList holds), in their plainest form:
// player 1 is free, each other one is locked behind one of the unlock types the game counts, and
// its valueToUnlock is both the count to reach and its price in coins.
using System.Collections.Generic;
using UnityEngine;

public static class Characters
{
	public static readonly (string name, PlayerData.UnlockType type, int value)[] Data =
	{
		("Max", PlayerData.UnlockType.Jump_X_times, 0),
		("Leo", PlayerData.UnlockType.Unlock_with_X_consecutive_days, 2),
		("Zoe", PlayerData.UnlockType.Jump_X_times, 5),
		("Kai", PlayerData.UnlockType.Die_X_Times, 3),
		("Mia", PlayerData.UnlockType.Five_Levels_Passed, 5),
		("Sam", PlayerData.UnlockType.Hit_Obstacles_X_Times, 10),
		("Ivy", PlayerData.UnlockType.Hit_Opponents_X_Times, 10),
		("Rex", PlayerData.UnlockType.Perfect_Levels_X_Times, 3),
		("Ada", PlayerData.UnlockType.Reach_X3_Speed_X_Times, 2),
		("Tom", PlayerData.UnlockType.Reach_X5_Speed_X_Times, 2),
		("Eva", PlayerData.UnlockType.Reach_X7_Speed_X_Times, 1),
		("Bob", PlayerData.UnlockType.Earn_Money_X_Times, 500),
	};

	public static int Count => Data.Length;

	/// <summary>The PlayerList object with every character, under a parent (scene 0 keeps it across loads).</summary>
	public static PlayerList BuildPlayerList(Transform parent)
	{
		PlayerList list = Kit.Obj<PlayerList>("PlayerList", parent);
		list.players = Prefabs();
		return list;
	}

	/// <summary>The character prefabs, player 1 first.</summary>
	public static List<PlayerData> Prefabs()
	{
		var list = new List<PlayerData>();
		for (int i = 0; i < Data.Length; i++)
		{
			PlayerData d = Kit.Obj<PlayerData>("PlayerData_" + (i + 1));
			d.playerName = Data[i].name;
			d._unlockType = Data[i].type;
			d.valueToUnlock = Data[i].value;
			d.characterTexture = Kit.Tex("Character_" + (i + 1));
			Kit.Prefab(d.gameObject);
			list.Add(d);
		}
		return list;
	}
}
