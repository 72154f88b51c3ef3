/*
 * Signs the local Social user in on mobile platforms, then loads the leaderboard whose ID was set
 * in the inspector and logs its scores. ReportScore posts to a given leaderboard only after
 * sign-in. Start copies the inspector ID into the static LEADERBOARD_ID, which ShowLeaderBoard
 * reads, and the static IsAuthenticated flag keeps later copies from signing in again.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LocalGCManager : MonoBehaviour
{
    public string leaderBoardId = "id";

    ILeaderboard m_Leaderboard;
    public static string LEADERBOARD_ID; // your leaderboard ID
    public static bool IsAuthenticated;
    public static LocalGCManager instance;
    // Use this for initialization

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            // A second copy stays alive and its Start still runs, overwriting LEADERBOARD_ID with
            // its own inspector value.
            return;
        }

    }
    private void Start()
    {
        LEADERBOARD_ID = leaderBoardId;
        if (!IsAuthenticated)
            AuthenticateLocalUser();
    }

    void AuthenticateLocalUser()
    {
        if (!Application.isMobilePlatform)
            return;
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                IsAuthenticated = true;
                Debug.Log("Authentication successful");
                string userInfo = "Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
                Debug.Log(userInfo);

                InitLeaderboard(LEADERBOARD_ID);
            }
            else
            {
                Debug.Log("Authentication failed");
            }
        });
    }

    void InitLeaderboard(string leaderboardId)
    {
        m_Leaderboard = Social.CreateLeaderboard(); // creates a new leaderboard
        m_Leaderboard.id = leaderboardId; // setting the leaderboard id
        // The result flag is passed on, but DidLoadLeaderboard logs the scores whatever its value.
        m_Leaderboard.LoadScores(result => DidLoadLeaderboard(result)); 
    }

    public void DidLoadLeaderboard(bool result)
    {
        Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");
        foreach (IScore score in m_Leaderboard.scores)
            Debug.Log(score);
    }

    public void ReportScore(long score, string leaderboardID)
    {
        if (IsAuthenticated)
        {
            Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
            Social.ReportScore(score, leaderboardID, success =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }
        else
        {
            Debug.Log("Failed: User not authenticated!");
        }
    }

}
