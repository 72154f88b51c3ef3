/*
 * Keeps a static reference to this component and, in Start, writes the player's current position
 * from CheckPositionManager into playerPosText as the number, its suffix string and a full stop.
 */
using UnityEngine;

public class PlayerFacialExpressions : MonoBehaviour {
    public static PlayerFacialExpressions instance;
    public Transform Player;
    public TextMesh playerPosText;
    public TextMesh playerNameText;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        playerPosText.GetComponent<TextMesh>().text = CheckPositionManager.instance.playerPosNo + CheckPositionManager.instance.GetSerialNumberString(CheckPositionManager.instance.playerPosNo) + ".";
    }
    
    void Update()
    {
    }
}
