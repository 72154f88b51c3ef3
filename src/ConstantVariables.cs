using UnityEngine;

public class ConstantVariables : MonoBehaviour {

	
	/// <summary>
	/// With 2, every third level also unlocks the level three ahead when completed.
	/// </summary>
	public const int themeIncrementConstant = 2;

    /// <summary>
    /// LevelStatusManager sizes its status array with this.
    /// </summary>
    public const int totalLevels_Constant = 30;

    public const bool allLevelsUnlocked = false;


	public const float audioMusicVolume_Constant = 0.99F;
    public const float audioDriftFXVolume_Constant = 0.15F;
    public const float audioSoundFXVolume_Constant = 1F;

    public const string LevelScene_Name = "Levels";
    public const string MainScene_Name = "FirstScene";
    public const string EndlessScene_Name = "Drift_Endless_2";
    /// <summary>
    /// A 1-based level number is appended, so level index 0 loads Level1.
    /// </summary>
    public const string MissionScene_NamePrefix = "Level";
    public const string Gameplay_Essentials_Scene_Name = "Gameplay_Essentials";
    public const string PlayerSelectionScene_Name = "PlayerSelection";
}
