using UnityEngine;

/// <summary>
/// Holds the run score, multiplier, best score and money; best score and money are saved in
/// PlayerPrefs.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

#region variables
    private int totalScore;
	private float totalBonus;
    private int totalEarnings;
    [HideInInspector]
    public int finalScore;
	[HideInInspector]
	public int doubleScore;
    private int bestScore;
	[HideInInspector]
    private int airTimeBonus;
	[HideInInspector]
	public float distanceToComplete;
	[HideInInspector]
	public int runningScore, multiplier;
#endregion
#region Start & Awake
    void Awake()
    {
        instance = this;
        DailyRewardHandler.OnRewardRecieved += creditEarnings;
    }

    void OnDestroy()
    {
        DailyRewardHandler.OnRewardRecieved -= creditEarnings;
    }

    void Start()
    {
		totalBonus = 0;
        airTimeBonus = 0;
        multiplier = 1;
        runningScore = PlayerPrefs.GetInt("runningScore", 0);
        totalScore = 0;
        bestScore = PlayerPrefs.GetInt("bestScore");
        totalEarnings = PlayerPrefs.GetInt("money", 0);
    }
#endregion
    /// <summary>
    /// getScore function is used to get the score directly by any script 
    /// which requires the points earned by the player to be displayed or saved.
    /// </summary>
    public static int getScore
    {
        get
        {
            return instance.totalScore;
        }
    }
    /// <summary>
    /// getBestScore function is used to get the best score directly by any script 
    /// which requires the best points earned by the player to be displayed or saved.
    /// </summary>
    public static float getBestScore
    {
        get
        {
            return instance.bestScore;
        }
    }
    /// <summary>
    /// TotalEarnings function is used to get the total earned money directly by any script 
    /// which requires it to be displayed or saved.
    /// </summary>
    public int TotalEarnings
    {
        get
        {
            return totalEarnings;
        }
        set
        {
            totalEarnings = value;
        }
    }

    void Update()
    {
    }

    public void grantPoints(float points)
    {
        int wholePoints = (int)points;
		// Points are cut to an int and then scaled by the level number and the multiplier; 12.7
		// points at level 3 with multiplier 2 gives 12*3*2 = 72.
		int earnedPoints = wholePoints * LevelManager.instance.playingLevelNum * multiplier;
		UIManager.instance.showBonus (earnedPoints);
		totalScore += earnedPoints;
	}

	/// <summary>
	/// Boss points are not scaled by level or multiplier.
	/// </summary>
	public void grantBossPoints(float points)
	{
		int wholePoints = (int)points;
		UIManager.instance.showBonus (wholePoints);
		totalScore += wholePoints;
	}

	public void grantBonus(int points)
    {
			totalBonus += points;
			UIManager.instance.showBonus (points);
	}


		public void checkIfBest ()
		{
				// setting best score
				if (finalScore > bestScore) {
						setBestScore (finalScore);
				}
		}

		public void setBestScore (int score)
		{
				PlayerPrefs.SetInt ("bestScore", score);
				// Reads the value back from PlayerPrefs so the cached best matches what is stored
				// before it is reported.
				bestScore = PlayerPrefs.GetInt ("bestScore");
				if (LocalGCManager.instance) {
						LocalGCManager.instance.ReportScore (bestScore, LocalGCManager.LEADERBOARD_ID);
				}
		}

		public void resetScore ()
		{
				totalScore = 0;
            multiplier = 1;
		}

		public void finalizeScore ()
		{
			finalScore = totalScore;
			// doubleScore is twice the run score at the moment the score is finalized.
			doubleScore = totalScore * 2;
			checkIfBest ();
		}

		public void multiplierIncrement ()
		{
			// The multiplier stops at 7.
			if (multiplier < 7)
				multiplier++;
		}

		public void debitEarnings (int debitAmount)
		{
		totalEarnings -= debitAmount;
		PlayerPrefs.SetInt ("money", totalEarnings);
		if (FirstScreenManager.instance != null) {
			FirstScreenManager.instance.UpdateTotalMoney ();
		}
	
	}

		public void creditEarnings (int creditAmount)
		{
		totalEarnings += creditAmount;
		PlayerPrefs.SetInt ("money", totalEarnings);

		GameStatistics.Earn_Money_X_Times += creditAmount;
		if (FirstScreenManager.instance != null) {
			FirstScreenManager.instance.UpdateTotalMoney ();
		}
	}
}
