using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps this Image's sprite for the localized one named by key when the scene starts.
/// </summary>
public class LocaliseImage : MonoBehaviour {

    public LocalizationManager.Image_keys key;

    // Use this for initialization
    void Start() {
        // LocalImage indexes Local_Image_Sprites, which LocalizationManager never fills in the
        // code shown, so the lookup needs that array set.
        if (GetComponent<Image>() != null && LocalizationManager.instance.LocalImage(key) != null)
            GetComponent<Image>().sprite = LocalizationManager.instance.LocalImage(key);
    }
}
