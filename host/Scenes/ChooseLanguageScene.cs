// The host's build of the scene "ChooseLanguage" (in place of the engine's scene file): one button
// and one outline per supported language, and the back button to the map.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class ChooseLanguageScene
{
	public static void Build()
	{
		Transform canvas = Kit.UI("Canvas", null, typeof(Canvas)).transform;
		SelectLanguageSwitch languageSwitch = Kit.Obj<SelectLanguageSwitch>("LanguageSwitch", canvas);
		string[] languages = Enum.GetNames(typeof(LocalizationManager.Supported_Languages));
		languageSwitch.outlineImages = new Image[languages.Length];
		for (int i = 0; i < languages.Length; i++)
		{
			int index = i;
			Button button = Kit.Button(languages[i], canvas, () => languageSwitch.ChooseLanguage(index));
			languageSwitch.outlineImages[i] = Kit.Image("Outline_" + languages[i], button.transform);
		}
		MultipleScenesLoader loader = Kit.Obj<MultipleScenesLoader>("ScenesLoader", canvas);
		Kit.Button("Back", canvas, loader.OpenFirstScene);
	}
}
