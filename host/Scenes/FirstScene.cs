// The host's build of the scene "FirstScene" (in place of the engine's scene file).
using UnityEngine;

public static class FirstScene
{
	public static void Build()
	{
	}
}
