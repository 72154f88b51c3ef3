/*
 * Keeps this RawImage showing the saved selected player's character texture. It is set in Start
 * and again whenever LaunchNotification raises OnPlayerChanged, and the handler is removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPlayer : MonoBehaviour
{
    RawImage _rawImage;

    void Awake()
    {
        _rawImage = this.GetComponent<RawImage>();
        LaunchNotification.OnPlayerChanged += OnPlayerChanged;
    }

    public void PlayerSelection()
    {
  
    }

    void Start()
    {
        OnPlayerChanged();
    }

    void OnPlayerChanged()
    {
        if(PlayerList.instance != null)
        {
            // The saved player number is one-based, so number 1 reads players[0].
            _rawImage.texture = PlayerList.instance.players[PlayerPresfManager.Prefs_Selected_Player_Num - 1].characterTexture;
        }
    }

    void OnDestroy()
    {
        LaunchNotification.OnPlayerChanged -= OnPlayerChanged;
    }

}
