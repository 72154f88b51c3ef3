/*
 * Spawns a copy of the currently selected character's model at spawnPoint and moves it onto the
 * "Notification" layer. It also shows a badge with the number of characters that are unlocked but
 * not yet played, and rocks that badge when the count is above zero. Awake takes the selected
 * number from saved prefs. Start needs PlayerPresfManager.playersStatsValue already filled by Init
 * and PlayerList.instance already set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplaySelectedPlayer : MonoBehaviour
{
    public PlayerList playerList;

    private int selectedPlayer;
    public Transform spawnPoint;
    public Text text_displayNewCharacter;

    private int totalNewPlayers = 0;

    float effDelay;
    float dur;

    void Awake()
    {
        selectedPlayer = PlayerPresfManager.Prefs_Selected_Player_Num;


        // Player numbers are 1-based, so the default selection of 1 reads list index 0.
        GameObject playerModel = Instantiate(playerList.players[selectedPlayer - 1].gameObject, playerList.players[selectedPlayer - 1].transform.position, playerList.players[selectedPlayer - 1].transform.rotation);
        // The copy is placed under spawnPoint's parent, and spawnPoint's local position and scale
        // are copied, so it sits exactly where spawnPoint is.
        playerModel.transform.parent = spawnPoint.parent;
        playerModel.transform.localPosition = spawnPoint.localPosition;
        playerModel.transform.localScale = spawnPoint.localScale;

        SetLayerRecursively(playerModel.gameObject);
    }
    /// <summary>
    /// Sets the layer on target and, through recursion, on every descendant.
    /// </summary>
    void SetLayerRecursively(GameObject target)
    {
        target.gameObject.layer = LayerMask.NameToLayer("Notification");

        foreach (Transform child in target.transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer("Notification");
            SetLayerRecursively(child.gameObject);
        }
    }

    void Start()
    {
        // Starts at 2 because player 1 is always available, and runs to Count inclusive because
        // the stats array is sized Count + 1 with indices 1 to Count.
        for (int i = 2; i <= PlayerList.instance.players.Count; i++)
        {
            // Stats 0 to 2 are the unlocked but not yet played states; for example stats of -1, 2
            // and 0 for players 2 to 4 give a count of 2.
            if (PlayerPresfManager.playersStatsValue[i] >= 0 && PlayerPresfManager.playersStatsValue[i] < 3)
            {
                totalNewPlayers++;
            }
        }
        text_displayNewCharacter.transform.parent.gameObject.SetActive(totalNewPlayers > 0 ? true : false);
        text_displayNewCharacter.text = totalNewPlayers.ToString();

        if (totalNewPlayers > 0)
        {
            text_displayNewCharacter.transform.parent.gameObject.AddComponent<WobbleEffect>();
            WobbleEffect wobbleEffect = text_displayNewCharacter.transform.parent.gameObject.GetComponent<WobbleEffect>();
            wobbleEffect.dur = 0.5f;
            wobbleEffect.wobbleAmount = 1.5f;

            ShakeEffectRight();
        }
        else
        {
            iTween.Stop(gameObject);
        }

        // These are assigned after the first ShakeEffectRight call, so that first swing runs with
        // both fields at 0; every later swing uses one second and no delay.
        dur = 1f; effDelay = 0f;
    }

    /// <summary>
    /// Tilts the badge to 30 degrees and eases it back to 0; oncomplete then calls ShakeEffectLeft
    /// on this object, and the two methods keep alternating.
    /// </summary>
    void ShakeEffectRight()
    {
        text_displayNewCharacter.transform.parent.eulerAngles = new Vector3(0, 0, 30);

        iTween.RotateTo(text_displayNewCharacter.transform.parent.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", dur, "easetype", iTween.EaseType.easeOutElastic, "delay", effDelay, "oncomplete", "ShakeEffectLeft", "oncompletetarget", gameObject));
    }

    void ShakeEffectLeft()
    {
        text_displayNewCharacter.transform.parent.eulerAngles = new Vector3(0, 0, -30);

        iTween.RotateTo(text_displayNewCharacter.transform.parent.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", dur, "easetype", iTween.EaseType.easeOutElastic, "delay", effDelay, "oncomplete", "ShakeEffectRight", "oncompletetarget", gameObject));
    }

}
