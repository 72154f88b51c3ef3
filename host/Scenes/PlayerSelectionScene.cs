// The host's build of the scene "PlayerSelectionScene" (in place of the engine's scene file).
using UnityEngine;

public static class PlayerSelectionScene
{
	public static void Build()
	{
	}
}
