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
        // Always appends "th.", whatever the number is.
        playerPosText.GetComponent<TextMesh>().text = CheckPositionManager.instance.playerPosNo + "th.";
    }
    
    void Update()
    {
    }
}
