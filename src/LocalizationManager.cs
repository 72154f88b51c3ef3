/*
 * Keeps one persistent manager that picks the game language and serves localized textures and
 * sprites. On first launch, Awake maps the device language to a stored index. It then reads the
 * stored index, clones the matching LanguageImageHolder under itself, and builds texture and
 * sprite arrays from the clone's allTextures. LocalImage and LocalRawImage index those arrays by
 * Image_keys, so key order must match the holder's list order. changeLanguage stores a new index
 * and reloads the first scene so that Awake runs again with it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LocalizationManager : MonoBehaviour {

    /// <summary>
    /// Set by the first manager to run Awake; any later one destroys itself.
    /// </summary>
    public static LocalizationManager instance;

    private Supported_Languages selected_language;

    /// <summary>
    /// Pairs each language with its holder prefab in the inspector; Awake replaces every entry for
    /// another language with null.
    /// </summary>
    public List<Language_Image_Holders> SupportedLangImgHolders;

    /// <summary>
    /// Both arrays are indexed by (int)Image_keys; a sprite slot stays null where the texture is
    /// missing or is not a Texture2D.
    /// </summary>
    Sprite[] Local_Image_Sprites;
    Texture[] Local_RawImage_Textures;
    int selectedLanguageIndex;
    int currentLanguage;
    LanguageImageHolder LocalImageHolder;

    [System.Serializable]
    public class Language_Image_Holders {
        public Supported_Languages Language;
        public LanguageImageHolder ImageHolder;
    }

    /// <summary>
    /// Each value is the position of that texture in LanguageImageHolder.allTextures.
    /// </summary>
    public enum Image_keys {
        level_complete,             // 0
        collect,                    // 1
        collect_2x,                 // 2  
        enter_name_pallet,          // 3
        game_paused,                // 4
        languages_text,             // 5
        settings_text,              // 6
        you_earned_text,            // 7
        level_complete_bonus,       // 8
        level_failed_bonus,         // 9  
        offline_earning,            // 10
        first_time_bonus,           // 11
        select_player,              // 12
        selected_player,            // 13
        select_player_bg,           // 14
        unlock_now,                 // 15
        unlock_All,                 // 16
        title,                      // 17
        help,                       // 18
        noInternetConnection        // 19
    }

    // Supported languages of the game
    public enum Supported_Languages {
        /// <summary>
        /// These int values are what is stored under "selectedLanguage" and what
        /// SelectLanguageSwitch uses as outline indexes.
        /// </summary>
        English,                    // 0
        Arabic,                     // 1
        Chinese,                    // 2
        French,                     // 3
        Dutch,                      // 4
        Italian,                    // 5
        Japanese,                   // 6
         Spanish                    // 7
    }

    void Awake() {
        if (instance == null) {
            // Keeps the manager, and the holder clone parented to it, alive across scene loads.
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else {
            Destroy(gameObject);
            return;
        }

        // */set the defalut language of the deivce/*
        if (PlayerPrefs.GetInt("firstTimeFlagLang", 0) == 0)
        {
            // The flag makes the device-language mapping run once; after that the stored choice is
            // kept.
            PlayerPrefs.SetInt("firstTimeFlagLang", 1);
            if (Application.systemLanguage == SystemLanguage.English)
            {
                PlayerPrefs.SetInt("selectedLanguage", 0);
            }
            else if (Application.systemLanguage == SystemLanguage.Arabic)
            {
                PlayerPrefs.SetInt("selectedLanguage", 1);
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                PlayerPrefs.SetInt("selectedLanguage", 2);
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                PlayerPrefs.SetInt("selectedLanguage", 3);
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetInt("selectedLanguage", 4);
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                PlayerPrefs.SetInt("selectedLanguage", 6);
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                PlayerPrefs.SetInt("selectedLanguage", 5);
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                PlayerPrefs.SetInt("selectedLanguage", 7);
            }
            else
            {
                // For any other device language nothing is stored, and this value is overwritten
                // below, where the missing key reads as 0, English.
                selectedLanguageIndex = PlayerPrefs.GetInt("selectedLanguage", 0);
            }
        }

        print("selectedLanguage : index : " + PlayerPrefs.GetInt("selectedLanguage") + " Language : " + (Supported_Languages)PlayerPrefs.GetInt("selectedLanguage"));
       

        selectedLanguageIndex = PlayerPrefs.GetInt("selectedLanguage");

        currentLanguage = selectedLanguageIndex;

        // A stored value outside 0–7 matches no entry in the loop below.
        selected_language =(Supported_Languages) selectedLanguageIndex;


        // */instantiate language textures holders/*
        for (int i = 0, j = SupportedLangImgHolders.Count; i < j; i++)
        {
            // If two entries share the selected language, each one is cloned and the last clone is
            // the one used.
            if (SupportedLangImgHolders[i].Language == selected_language)
            {
                getLocalImages(SupportedLangImgHolders[i].ImageHolder);
            }
            else
            {
                SupportedLangImgHolders[i] = null;
            }
        }

        // LocalImageHolder must have been set by the loop. The clone's Awake has already filled
        // allTextures during Instantiate.
        Local_RawImage_Textures = LocalImageHolder.allTextures.ToArray();
        Local_Image_Sprites = new Sprite[Local_RawImage_Textures.Length];
        for (int i = 0; i < Local_RawImage_Textures.Length; i++)
        {
            Texture2D texture = Local_RawImage_Textures[i] as Texture2D;
            // Each sprite covers the whole texture with a centred pivot; for example, a 512×256
            // texture gives Rect(0, 0, 512, 256) and pivot (0.5, 0.5).
            if (texture != null)
                Local_Image_Sprites[i] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
       
    }

    // */get the currently assigned template language textures /*
    void getLocalImages(LanguageImageHolder LocalTextureHolder) {
        if (LocalTextureHolder != null) {
            // Instantiating runs Awake on the copy, which fills its allTextures. The prefab asset
            // itself never runs Awake.
            GameObject holderCopy = Instantiate(LocalTextureHolder.gameObject, transform);
            LocalImageHolder = holderCopy.GetComponent<LanguageImageHolder>();
        }
        else {
            Debug.LogError("Texture Holder Missing!");
            return;
        }
    }

    // Change language to the passed language
    public void changeLanguage(Supported_Languages language) {
        if (selected_language != language) {
          
            PlayerPrefs.SetInt("selectedLanguage", (int)language);
            // Reloading scene 0 and destroying this object lets the new scene's manager find
            // instance equal to null, since Unity compares destroyed objects as null, and rebuild
            // for the new language.
            SceneManager.LoadScene(0);
            Destroy(gameObject);
        }
        else
        {
            print("SameLang");
        }
    }

    // return Local Image for the passed image-key
    public Sprite LocalImage(Image_keys key) {
        // Throws if key is beyond the holder's textures.
        int i = (int)key;
        // Returns null when the slot has no sprite.
        if (Local_Image_Sprites[i] != null)
            return Local_Image_Sprites[i];
        else
            return null;
    }

    // return Local Image for the passed image key
    public Texture LocalRawImage(Image_keys key) {
        // Same index as LocalImage, but on the raw textures, so a non-Texture2D texture is still
        // returned here.
        int i = (int)key;
        if (Local_RawImage_Textures[i] != null)
            return Local_RawImage_Textures[i];
        else
            return null;
    }
}
