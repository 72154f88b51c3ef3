/*
 * Opens the all-time Game Center leaderboard for LocalGCManager.LEADERBOARD_ID when this object's
 * Button is clicked; LocalGCManager.Start sets that ID.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class ShowLeaderBoard : MonoBehaviour
{
    private  void Awake()
    {
        GetComponent<Button>().onClick.AddListener(ShowLeaderBoardInfo);
    }
    public void ShowLeaderBoardInfo()
    {
        Debug.Log("Show");
        //Show leaderboard UI
        GameCenterPlatform.ShowLeaderboardUI(LocalGCManager.LEADERBOARD_ID, UnityEngine.SocialPlatforms.TimeScope.AllTime);
    }
}
