// The host's build of the scene "GameplayEssentialsScene" (in place of the engine's scene file).
using UnityEngine;

public static class GameplayEssentialsScene
{
	public static void Build()
	{
	}
}
