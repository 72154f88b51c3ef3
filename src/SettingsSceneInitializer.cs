using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsSceneInitializer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OpenChooseLanguageScene()
    {
        // The click sound plays before the scene loads.
        SoundManager.PlaySfx("button");
        SceneManager.LoadScene("ChooseLanguage");
    }
    public void OpenFirstScene()
    {
        SoundManager.PlaySfx("button");
        SceneManager.LoadScene("FirstScene");
    }
}
