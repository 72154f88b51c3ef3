using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps this Image's sprite for the localized one named by key when the scene starts.
/// </summary>
public class LocaliseImage : MonoBehaviour {

    public LocalizationManager.Image_keys key;

    // Use this for initialization
    void Start() {
        // LocalImage returns the sprite made from the chosen language's texture for this key.
        if (GetComponent<Image>() != null && LocalizationManager.instance.LocalImage(key) != null)
            GetComponent<Image>().sprite = LocalizationManager.instance.LocalImage(key);
    }
}
