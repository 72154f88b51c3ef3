/*
 * Drives the language picker. Start highlights the outline of the stored language, and
 * ChooseLanguage stores a new index and moves the highlight. The stored "selectedLanguage" value
 * is what LocalizationManager reads in Awake, so the choice takes effect the next time that Awake
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLanguageSwitch : MonoBehaviour {
    public Image[] outlineImages;
	// Use this for initialization
	void Start () {
        // With no stored key, this reads 0 and highlights English.
        setOutline(PlayerPrefs.GetInt("selectedLanguage", 0));
	}
	
    //*/ Called when user intents to chnage the language /*
    public void ChooseLanguage(int LangIndex)
    {
        // Each case stores the same number as the index, since the enum values run 0–7; for
        // example, 6 stores Japanese (6). Any other index changes nothing.
        switch (LangIndex)
        {
            case 0:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.English);
                setOutline((int)LocalizationManager.Supported_Languages.English);
                break;
            case 1:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.Arabic);
          
                setOutline((int)LocalizationManager.Supported_Languages.Arabic);
                break;
            case 2:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.Chinese);
                setOutline((int)LocalizationManager.Supported_Languages.Chinese);
                break;
            case 3:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.French);
                setOutline((int)LocalizationManager.Supported_Languages.French);
                break;
            case 4:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.Dutch);
                setOutline((int)LocalizationManager.Supported_Languages.Dutch);
                break;
            case 5:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.Italian);
                setOutline((int)LocalizationManager.Supported_Languages.Italian);
                break;
            case 6:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.Japanese);
                setOutline((int)LocalizationManager.Supported_Languages.Japanese);
                break;
            case 7:
                PlayerPrefs.SetInt("selectedLanguage", (int)LocalizationManager.Supported_Languages.Spanish);
                setOutline((int)LocalizationManager.Supported_Languages.Spanish);
                break;
        }
      

    }

    void setOutline(int selectedIndex)
    {
        // outlineImages must follow the enum order. An in-range index enables exactly one outline,
        // and an out-of-range index disables all of them.
        for (int i = 0; i < outlineImages.Length; i++)
        {
            if (i == selectedIndex)
            {
                outlineImages[i].enabled = true;
            }
            else
            {
                outlineImages[i].enabled = false;
            }
        }
        
    }
}
