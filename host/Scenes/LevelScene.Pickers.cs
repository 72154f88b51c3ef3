// The level scenes' two other level pickers, each on a home-view panel that its button shows: the
// 2D map (LevelsMap: its thirty slots with stars, the marker and the unlock effects), which walks
// the marker to the level being played and loads it, and the mission grid (LevelStatusManager),
// one button per level scene, which loads the chosen level unless it is locked.
using UnityEngine;
using UnityEngine.UI;

public static partial class LevelScene
{
	/// <summary>The map's slots: LevelsMap counts its stars and pages by thirty.</summary>
	public const int MapSlots = 30;

	static void BuildPickers()
	{
		LevelsMap map = Kit.UI("Map", PickerPanel("LevelsMap")).AddComponent<LevelsMap>();
		Transform m = map.transform;
		map.completedLevel = Kit.Tex("LevelCompleted");
		map.normalTexture = Kit.Tex("LevelNormal");
		map.bgs = new RectTransform[3];
		for (int i = 0; i < 3; i++)
		{
			map.bgs[i] = Kit.RawImage("MapBackground" + (i + 1), m).rectTransform;
			map.bgs[i].localPosition = new Vector3(1024 * i, 0, 0);
		}
		map.levels = new RawImage[MapSlots];
		map._stars = new RectTransform[MapSlots];
		for (int i = 0; i < MapSlots; i++)
		{
			RawImage slot = map.levels[i] = Kit.RawImage("MapLevel" + (i + 1), m);
			slot.texture = map.normalTexture;
			slot.rectTransform.localPosition = new Vector3(100 * i, 150 * (i % 2), 0);
			Kit.Text("MapLevelNumber" + (i + 1), slot.transform);
			map._stars[i] = Kit.Image("MapStar" + (i + 1), slot.transform).rectTransform;
			Kit.Text("MapStars" + (i + 1), map._stars[i]);
		}
		map.target = Kit.Image("MapMarker", m).rectTransform;
		map.leftDoor = Kit.RawImage("MapLeftDoor", m.parent);
		map.rightDoor = Kit.RawImage("MapRightDoor", m.parent);
		map.effect = Kit.Obj("MapEffect", m, typeof(ParticleSystem)).transform;
		map.unlockEffect = Kit.Obj("MapUnlockEffect", m, typeof(ParticleSystem)).transform;
		map.effect.gameObject.SetActive(false);
		map.unlockEffect.gameObject.SetActive(false);

		Transform grid = PickerPanel("Missions");
		LevelStatusManager missions = grid.gameObject.AddComponent<LevelStatusManager>();
		missions.LockedButton = Kit.Tex("MissionLocked");
		missions.PlaneButton = Kit.Tex("MissionFailed");
		missions.NewButton = Kit.Tex("MissionNew");
		missions.CompletedButton = Kit.Tex("MissionCompleted");
		missions.mission_Total_Stars = Kit.Text("MissionStars", grid);
		missions.levelButtons = new RawImage[GameHost.LevelCount];
		for (int i = 0; i < GameHost.LevelCount; i++)
		{
			int index = i;
			GameObject go = Kit.UI("Mission" + (i + 1), grid);
			Button button = go.AddComponent<Button>();
			button.targetGraphic = missions.levelButtons[i] = go.AddComponent<RawImage>();
			button.onClick.AddListener(() => missions.selected_Levels(index));
		}
	}

	/// <summary>A hidden panel on the menu canvas and the button that shows it.</summary>
	static Transform PickerPanel(string name)
	{
		GameObject panel = Kit.UI(name, MainCanvas, typeof(RawImage));
		panel.SetActive(false);
		Kit.Button(name + "Button", MainCanvas, () => panel.SetActive(true));
		return panel.transform;
	}
}
