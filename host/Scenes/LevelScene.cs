// The host's build of the level scenes "Level1".."LevelN" (in place of the engine's scene files).
using UnityEngine;

public static partial class LevelScene
{
	public static void Build(int level)
	{
	}
}
