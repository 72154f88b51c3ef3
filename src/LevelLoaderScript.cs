/*
 * Optionally wipes all saved PlayerPrefs in Awake, then sets the "home" key to 1 and loads scene
 * Level12.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoaderScript : MonoBehaviour
{
    public bool resetPlayerPrefs;

    void Awake() {
        if (resetPlayerPrefs) {
            PlayerPrefs.DeleteAll();
        }
    }

    void Start()
    {
        PlayerPrefs.SetInt("home", 1);
        SceneManager.LoadScene("Level12");
    }
}
