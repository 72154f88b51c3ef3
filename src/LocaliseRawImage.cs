/*
 * At Start, sets this object's RawImage texture to the selected language's texture for
 * rawImageKey, taken from LocalizationManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocaliseRawImage : MonoBehaviour {

    public LocalizationManager.Image_keys rawImageKey;
    // Use this for initialization
    void Start() {
        if (GetComponent<RawImage>() != null && LocalizationManager.instance != null)
            GetComponent<RawImage>().texture = LocalizationManager.instance.LocalRawImage(rawImageKey);
    }
}
