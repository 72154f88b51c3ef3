/*
 * Fields shared by each selection slot. number is the slot's 1-based player number, and the static
 * targetNumber holds the currently selected number for all slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionData : MonoBehaviour
{
    public int number;

    [HideInInspector]
    public static int targetNumber;

    [HideInInspector]
    public GameObject playerSampleRef;

    [HideInInspector]
    public PlayerData playersData;

    [HideInInspector]
    public int current_X_Value;

    [HideInInspector]
    public string targetMessage;

    public Button unlockButton;
    public Toggle selectButton;

    public RawImage playerImage;
    public RawImage playerBgImage;
    /// <summary>
    /// Indexed 0 to 3 for locked, new, selected and played, so it needs at least four entries.
    /// </summary>
    public Texture[] levelBgTextures;
}
