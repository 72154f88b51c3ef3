using UnityEngine;

public class GamePlayEssentials : MonoBehaviour 
{

	void Awake () 
	{
		// Loads the shared GameplayEssentials scene on top of the current one, so it must be in
		// the build settings.
		Application.LoadLevelAdditive ("GameplayEssentials");
	}
}
