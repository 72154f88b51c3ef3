/*
 * Runs one race's lifecycle. Start sends levelDistance to LevelBarScript and hitsToIncrementMul to
 * UIManager, and logs a GameAnalytics start event. collected() counts pickups inside a 5-second
 * window and raises the score multiplier every hitsToIncrementMul pickups, while Update counts the
 * window down and resets the multiplier when it lapses. GameOver and LevelComplete finalize the
 * score, write PlayerPrefs and analytics, and hand off to timed coroutines that show the end UI
 * and clear MovementController.isInPlayScene.
 */
using UnityEngine;
using System.Collections;

using GameAnalyticsSDK;
public class GameManager : MonoBehaviour {



	public static GameManager instance;
	/// <summary>
	/// Each hit fills 1/levelDistance of the bar; for example, 50 gives 0.02 per hit.
	/// </summary>
	public int levelDistance;
	public int hitsToIncrementMul = 2;
	bool isCollected;
	private bool timerStart;
	private float timer;

	int localCollectCount;

	public bool isBossLevel;

	[HideInInspector]
	public float dur = 0.1f;

	[HideInInspector]
	public bool energyReset;
	[HideInInspector]
	public bool gameOverFlag;

	[Header("ADDED BY RONANT .")]
	[HideInInspector]
	public bool no_temp;
	[HideInInspector]
	public bool only_Once;
	/// <summary>
	/// Used as the iTween delay of the bike's finish rotation; it defaults to 0.
	/// </summary>
	[HideInInspector]
	public float delay;

	void Awake()
	{
		instance = this;

		energyReset = false;
		gameOverFlag = false;

	}


	// Use this for initialization
	void Start ()
	{
		LevelBarScript.SetHitsToCompleteLevel = levelDistance;
		LevelBarScript.instance.fillValue = 1f / levelDistance;
		isCollected = false;
		localCollectCount = 0;
		UIManager.instance.HitsToIncrementMul = hitsToIncrementMul;

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Start_Level_"+ LevelManager.instance.playingLevelNum);
		PlayerSelectionManager.CheckPlayingWithNewCharacter();
	}

	// Update is called once per frame
	void Update () 
	{
		// The window lapses below 0.1 rather than 0. A pickup sets the timer to 5, so about 4.9 s
		// without another pickup puts the multiplier back to 1 and the bar at 0.1.
		if (timerStart) 
		{
			timer -= Time.deltaTime;
			if (timer < 0.1f) 
			{
				ScoreManager.instance.multiplier = 1;
				UIManager.instance.multiplierFillBar.fillAmount = 0.1f;
				localCollectCount = 0;
				timerStart = false;
			}
		}
	}

	public void GameOver()
	{

		// gameOverFlag makes repeat calls return early, so the failure is recorded once per race.
		if (gameOverFlag) 
		{
			return;
		}
		gameOverFlag = true;
		GameStatistics.Die_X_Times++;
		LevelStatusManager.updateMissionStatus_Fail();
		ScoreManager.instance.finalizeScore ();
		SoundManager.instance.fadeOutSound = true;
		PlayerPrefs.SetInt ("runningScore" , 0);
		// An energy timeout delays the game-over UI by 3.5 s instead of 0.5 s.
		if (EnergyLevel.energyTimeOut) 
		{
			StartCoroutine(DelayGameOver (3.5f));
		}
		else {
			StartCoroutine(DelayGameOver (0.5f));
		}
		// Marks the level as failed and stores the final score as the failure bonus in
		// PlayerPrefs.
		PlayerPrefs.SetInt ("isLevelFailed" , 1);
		PlayerPrefs.SetInt ("levelFailedBonus" , ScoreManager.instance.finalScore);
		print ("GA Level Crashed : " + LevelManager.instance.playingLevelNum);
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Failed_Level_"+ LevelManager.instance.playingLevelNum);

	}

	IEnumerator DelayGameOver(float delay)
	{
		yield return new WaitForSeconds(delay);

		UIManager.instance.GameOverUI ();
		MovementController.isInPlayScene = false;

		yield return new WaitForSeconds(0.3f);
		LevelManager.instance.moveToFirstScene (false);
		yield return new WaitForSeconds (0.5f);

		CamController.instance.csf.enabled = false;
	}

	IEnumerator DelayLevelComplete(float delay)
	{
		yield return new WaitForSeconds(delay);



		LevelManager.instance.levelComplete ();

		UIManager.instance.LevelCompleteUI ();
		MovementController.isInPlayScene = false;
	}


	public void LevelComplete()
	{
		ScoreManager.instance.finalizeScore ();
		// A completed race carries its score forward in runningScore, whereas GameOver stores 0.
		PlayerPrefs.SetInt ("runningScore" , ScoreManager.getScore);

		CamController.instance.LevelCompleteEffect ();
		SoundManager.instance.fadeOutSound = true;

		// The timeline runs from this call: the bike turns kinematic at 0.5 s, the finish
		// animation starts at 0.75 s, and the completion UI appears at 2.5 s.
		StartCoroutine(DelayLevelComplete(2.5f));
		StartCoroutine(Drift(0.5f));


		iTween.RotateTo (MovementController.instance.bike_Rotate.transform.gameObject, iTween.Hash ("delay" , delay, "rotation", new Vector3 (-20, 30, 0), "speed" ,80, "easetype", iTween.EaseType.linear));

		StartCoroutine (delayFinishAnim (0.75f));
		SoundManager.PlaySfx ("EndAnimSound");
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Completed_Level_"+ LevelManager.instance.playingLevelNum);

	}

	IEnumerator delayFinishAnim (float delay)
	{
		yield return new WaitForSeconds (delay);
		MovementController.instance.playerFinishAnim();
	}

	IEnumerator Drift(float delay)
	{
		yield return new WaitForSeconds (delay);

		MovementController.instance.playerRig.isKinematic = true;
	}

	public void collected()
	{

		if (isCollected) 
		{
			return;
		}

		timer = 5;
		localCollectCount++;
		UIManager.instance.fillMultiplierBar ();
		// With hitsToIncrementMul at 2, the second pickup inside the window raises the multiplier
		// and empties the count and the bar.
		if (localCollectCount >= hitsToIncrementMul) 
		{
			ScoreManager.instance.multiplierIncrement ();
			localCollectCount = 0;
			UIManager.instance.resetFillBar ();
		}
		timerStart = true;

		isCollected = false;

		energyReset = true;
	}

	void OnDisable(){
		StopCoroutine(DelayGameOver(0.0f));
	}

}
