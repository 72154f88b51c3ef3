/*
 * Button handlers that play the button sound and load a scene; the first-scene path also resets
 * level and music state first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultipleScenesLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OpenChooseLanguageScene()
    {
		SoundManager.PlaySfx ("button");
		SceneManager.LoadScene ("ChooseLanguage");
    }

	public void OpenFirstScene()
	{
		LevelSelectionUImanager.levelLoaded = false;
		SoundManager.PlaySfx ("button");
		PlayerPrefs.SetInt ("calledByPs", 1);

		SoundManager.StopMusic ("BgMusic4");

		// Both manager objects are destroyed before the scene load.
		Destroy (LevelSelectionUImanager.instance.gameObject);
		Destroy (LocalizationManager.instance.gameObject);
		SceneManager.LoadScene ("FirstScene");

	}
}
