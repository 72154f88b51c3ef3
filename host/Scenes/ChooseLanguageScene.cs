// The host's build of the scene "ChooseLanguageScene" (in place of the engine's scene file).
using UnityEngine;

public static class ChooseLanguageScene
{
	public static void Build()
	{
	}
}
