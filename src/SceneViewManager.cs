/*
 * Chooses between the home screen and gameplay at scene start, using the "home" PlayerPrefs value,
 * and switches between them later. The home screen runs the automated bike with Manager off.
 * switchToGameplay turns Manager on, moves the looping segments and the player to bikeStartPoint,
 * and, unless SelectedPlayerInitializer.restartFlag is set, starts a boost. Update drives the
 * boost: it pulls the player's z toward FlashPoint, raises music pitch and hides the pause button.
 * After boostEndTime seconds it sets isplayerReachedFlashPoint and then eases the pitch back to 1.
 * switchToHome undoes the gameplay setup.
 */
using UnityEngine;

public class SceneViewManager : MonoBehaviour
{
    public static SceneViewManager instance;

    public Transform dummyInitialPoint;
    public Transform bikeStartPoint;
    public GameObject Manager;
    /// <summary>
    /// Read from "home" with default 1; a value of 1 selects the home-screen branch in Start.
    /// </summary>
    private int showMainScreen;
	public Transform FlashPoint;
	[HideInInspector]
	public bool spinnerStartFlag;

    [HideInInspector]
    public Transform tempPlayer;

    Vector3 tempPlayerPos;
    bool flagCheck;
    Vector3 tempBikeStPt;

	bool boostFlag;
	public static bool isplayerReachedFlashPoint;

	/// <summary>
	/// Used both as the boost length in seconds and as the lerp rate toward FlashPoint.
	/// </summary>
	public float boostEndTime = 1.8f;
	float startTime = 0f;
	bool wheelieDone = false;

	bool pitchLerpFlag;

	#region Start, Update & Awake
    void Awake()
    {
        instance = this;
        showMainScreen = PlayerPrefs.GetInt("home", 1);
    }

    void Start()
    {
        flagCheck = false;

		tempPlayer = MovementController.instance.transform;
       tempBikeStPt = tempPlayer.transform.position;

			boostFlag = false;
			isplayerReachedFlashPoint = false;

		pitchLerpFlag = false;
		wheelieDone = false;
		
		if (showMainScreen == 1)
		{
			// Writing 0 makes the next load of this scene take the gameplay branch, unless the
			// value is changed again.
			PlayerPrefs.SetInt ("home", 0);
			AllEssentialReferences.instance.startPoint = dummyInitialPoint;
			UIManager.instance.mainScreenUI ();
			AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript> ().enabled = true;
			Manager.SetActive (false);
			ScoreManager.instance.resetScore();
			GlobalValues.gameStarted = false;
			GameplayOn.gameStarted = false;
      } else {
			AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript> ().enabled = false;
			UIManager.instance.gameScreenUI ();
			Manager.SetActive (true);
			GlobalValues.gameStarted = true;
			GameplayOn.gameStarted = true;
		}
    }

    void Update()
    {
		if (boostFlag) {

			// Runs the wheelie once per boost; switchToGameplay clears wheelieDone for a new
			// boost.
			if (!wheelieDone) {
				wheelieDone = true;
				MovementController.instance.performWheelie (2f);
			}

			startTime = startTime + Time.deltaTime;
			// The factor is boostEndTime * deltaTime, about 0.03 at 60 fps. Each frame covers
			// about 3% of the remaining distance, so the player nears FlashPoint's z without a
			// fixed arrival time.
			tempPlayer.transform.position = Vector3.Lerp (tempPlayer.position, new Vector3(tempPlayer.position.x, tempPlayer.position.y, FlashPoint.position.z), boostEndTime * Time.deltaTime);

			UIManager.instance.pauseButton.SetActive (false);

			if (!SoundManager.IsMusicOff ()) {
				SoundManager.instance.musicAudio.pitch = 1.51f;
			}

			// With the default 1.8 the boost ends after 1.8 seconds. The return skips pitch easing
			// on that frame.
			if (startTime > boostEndTime) {
				boostFlag = false;
				isplayerReachedFlashPoint = true;
				UIManager.instance.pauseButton.SetActive (true);
				FirstScreenManager.restartFlag = false;
				return;
			}
		}

		// Eases pitch toward 1 at rate 3 per second. Once it reaches 1.02 or below it snaps to 1,
		// and pitchLerpFlag stops further easing until the next boost.
		if (isplayerReachedFlashPoint && !SoundManager.IsMusicOff () && !pitchLerpFlag) {
			SoundManager.instance.musicAudio.pitch = Mathf.Lerp (SoundManager.instance.musicAudio.pitch, 1f, 3f * Time.deltaTime);

			if (SoundManager.instance.musicAudio.pitch <= 1.02f) {
				SoundManager.instance.musicAudio.pitch = 1f;
				pitchLerpFlag = true;
			}
		}
    }
#endregion

    public void switchToHome()
    {
		GameplayOn.gameStarted = false;
        // Turns looping back on for the home screen.
        instance.GetComponent<SartingRoadsLooper>().enabled = true;
		MovementController.instance.moveToHome (dummyInitialPoint.position);
		AllEssentialReferences.instance.startPoint = dummyInitialPoint;
		AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript> ().enabled = true;
        Manager.SetActive(false);
        UIManager.instance.mainScreenUI();
        ScoreManager.instance.resetScore();
        GlobalValues.gameStarted = false;
    }
	public void switchToGameplay()
	{
		Manager.SetActive (true);
		
		LevelBarScript.SetHitsToCompleteLevel = GameManager.instance.levelDistance;
		LevelManager.instance.setUI ();
		UIManager.instance.gameScreenUI ();
		AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript> ().enabled = false;
		// Must come before moveToGameplay, because it returns the zDiff that moveToGameplay
		// receives.
		float zDiff = SartingRoadsLooper.instance.jumpToGameplay (bikeStartPoint.position.z);

		if (StartingRoadsInitializer.instance.actualRoadSet != null) {
			StartingRoadsInitializer.instance.actualRoadSet.SetActive (true);
		}

		MovementController.instance.moveToGameplay (bikeStartPoint.position, zDiff);

		tempBikeStPt = bikeStartPoint.position;

		tempBikeStPt = new Vector3 (tempPlayerPos.x, 3.1f, bikeStartPoint.position.z);
      

        GameplayOn.gameStarted = true;

		if (!SelectedPlayerInitializer.restartFlag) {
			// this should not happen when we restart the game. That's why flag checking is used.

			tempPlayer.transform.position = new Vector3 (tempBikeStPt.x, tempBikeStPt.y, tempPlayer.transform.position.z);

			// Clears all boost state so Update plays a fresh boost from time zero.
			boostFlag = true;
			startTime = 0f;
			wheelieDone = false;
			pitchLerpFlag = false;
			isplayerReachedFlashPoint = false;
		}
		
		GlobalValues.gameStarted = true;
		if (!spinnerStartFlag) {
			spinnerStartFlag = true;
		}
	}
}
