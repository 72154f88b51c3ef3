/*
 * Signs the local Social user in on mobile platforms and, on success, creates achievement objects
 * for the inspector IDs and logs the achievements the platform returns. The static IsAuthenticated
 * flag is shared by every copy, so later Starts skip sign-in, and it also gates ReportProgress.
 * Only the first Awake claims instance.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Achievement : MonoBehaviour
{
    /// <summary>
    /// Filled by InitAchievement with one entry per ID in acheivementsID; stays null until sign-in
    /// succeeds.
    /// </summary>
    IAchievement[] achievements;

    public string[] acheivementsID;

    public static bool IsAuthenticated;
    public static Achievement instance;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        if (!IsAuthenticated)
            AuthenticateLocalUser();
    }

    /// <summary>
    /// On non-mobile platforms this returns without signing in, so IsAuthenticated stays false and
    /// ReportProgress only logs a failure.
    /// </summary>
    void AuthenticateLocalUser()
    {
        if (!Application.isMobilePlatform)
            return;
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                IsAuthenticated = true;
                Debug.Log("Achievement Authentication successful");
                string userInfo = "Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
                Debug.Log(userInfo);

                InitAchievement();
            }
            else
            {
                Debug.Log("Authentication failed");
            }
        });
    }

    void InitAchievement()
    {
        // Sized only on the first call; a null ID list gives an empty array, so the loop below
        // does nothing.
        if (achievements == null)
            achievements = new IAchievement[acheivementsID != null ? acheivementsID.Length : 0];
        for (int i = 0; i < achievements.Length; i++)
        {
            achievements[i] = Social.CreateAchievement();
            achievements[i].id = acheivementsID[i];
            // Runs once per ID. The callback's parameter hides the field, so the log lists what
            // the platform returned rather than the objects created here.
            Social.LoadAchievements(achievements =>
            {
                if (achievements.Length > 0)
                {
                    Debug.Log("Got " + achievements.Length + " achievement instances");
                    string myAchievements = "My achievements:\n";
                    foreach (IAchievement achievement in achievements)
                        myAchievements += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
                    Debug.Log(myAchievements);
                }
                else
                    Debug.Log("No achievements returned");
            });
        }
    }

    public void ReportProgress(string id, long progress)
    {
        if (IsAuthenticated)
        {
            Social.ReportProgress(id, progress, success =>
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
