using UnityEngine;

public class GamePlayEssentials : MonoBehaviour 
{

	void Awake () 
	{
		// Loads the shared Gameplay_Essentials scene on top of the current one, so it must be in
		// the build settings.
		Application.LoadLevelAdditive (ConstantVariables.Gameplay_Essentials_Scene_Name);
	}
}
