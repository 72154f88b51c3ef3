/*
 * Tracks the level being played and drives what happens when it is won. Awake works out the level
 * number shown on the map from the scene's build index plus the completed loops, and saves it.
 * Start pushes that number to the level bar. levelComplete saves progress and, after a short
 * delay, advanceToNextLevel raises the loop count once the last level is passed. It then hands the
 * score and bar fill to the level selection transition. The static isLevelComplete mirrors
 * levelCompleteFlag for other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	public static LevelManager instance;

	[HideInInspector]
	public int		noOfLevels;
	[HideInInspector]
	public int		loopCount;
	[HideInInspector]
	public int		playingLevelNum;		//num which to show on level map ie. 1[01]loop0 -> 31[01]loop1
	public bool		levelCompleteFlag;
	public static bool	isLevelComplete;
	public int CurrentLevel
	{
		get;
		set;
	}
	public int NextLevel
	{
		get;
		set;
	}
	private int				nextLevelNum;			//num to show nextlevel
	private int				selectedLevel;

	void Awake() {
		instance = this;
		isLevelComplete = false;
		levelCompleteFlag = false;
		noOfLevels = SceneManager.sceneCountInBuildSettings - 4;                    // not including flashscreen, appbranding, menu && playing scene
		int savedLoopCount = PlayerPrefs.GetInt ("loopCount", 0);
		loopCount = savedLoopCount;
		// Example: with 30 levels, scene index 5 and a loop count of 2, playingLevelNum is 5 - 3 +
		// 60 = 62 and nextLevelNum is 63.
		playingLevelNum = Application.loadedLevel - 3 + (noOfLevels * savedLoopCount);
		nextLevelNum = playingLevelNum + 1;
		PlayerPrefs.SetInt ("playingLevel", playingLevelNum);
		print ("GA Level Start : " + playingLevelNum);
	}

	void Start () {
		// This is the position within the current loop, without the loop offset, and levelComplete
		// compares it against noOfLevels.
		CurrentLevel = Application.loadedLevel - 3;
		setUI();
		
		// Numbers below 10 get a leading zero, so 9 and 10 show as "09" and "10".
		if (playingLevelNum >= 10) {
			LevelBarScript.instance.currentLevelNum.text = playingLevelNum.ToString();
			LevelBarScript.instance.nexttLevelNum.text = nextLevelNum.ToString();
		} else {
			LevelBarScript.instance.currentLevelNum.text = "0" + playingLevelNum.ToString();
			if (nextLevelNum >= 10) {
				LevelBarScript.instance.currentLevelNum.text = "0" + playingLevelNum.ToString();
				LevelBarScript.instance.nexttLevelNum.text = nextLevelNum.ToString();
			} else {
				LevelBarScript.instance.nexttLevelNum.text = "0" + nextLevelNum.ToString();
			}
		}

	}
	public void setUI(){
		LevelBarScript.CurrentLevel = playingLevelNum;
		LevelBarScript.SetNextLevel = nextLevelNum;
	}
	void Update() {
		// Only Awake clears the flag, so the static stays true from here until the next Awake.
		if (levelCompleteFlag) {
			isLevelComplete = true;
		}
	}

	public void levelComplete(){
		// The log comes before the guard, so repeat calls still print, but only the first call
		// changes progress.
		print ("GA Level Complete : " + playingLevelNum);
		if (levelCompleteFlag) {
			return;
		}

		levelCompleteFlag = true;
		GameStatistics.Five_Levels_Passed++;
		LevelStatusManager.increment_completedMission_Count();
		CurrentLevel ++;
		// With 30 levels, finishing the last one takes CurrentLevel to 31, so 1 is saved and
		// advanceToNextLevel starts a new loop.
		if (CurrentLevel <= noOfLevels) {
			PlayerPrefs.SetInt ("currentLevel", CurrentLevel);
		} else {
			PlayerPrefs.SetInt ("currentLevel", 1);
		}
		PlayerPrefs.SetInt ("playingLevel", nextLevelNum);
		PlayerPrefs.SetInt ("isLevelComplete", 1);
		PlayerPrefs.SetInt ("levelCompleteBonus", ScoreManager.instance.finalScore);
		// WaitForSeconds runs on scaled time, so a paused timeScale would stall the delayed
		// advance.
		Time.timeScale = 1f;
		StartCoroutine (delayFirstScreen ());                                                   //delayed to start after level score animation
	}

	IEnumerator delayFirstScreen(){
		yield return new WaitForSeconds (0.2f);
		advanceToNextLevel ();
	}

	public void advanceToNextLevel(){
		int savedLoopCount = PlayerPrefs.GetInt ("loopCount", 0);
		// The saved loop count has not been raised yet at this point, so "playingLevel" gets the
		// same next number that levelComplete saved.
		playingLevelNum = Application.loadedLevel - 3 + (noOfLevels * savedLoopCount);
		nextLevelNum = playingLevelNum + 1;
		PlayerPrefs.SetInt ("playingLevel", nextLevelNum);

		if (CurrentLevel <= noOfLevels) {                   // If not last level
		} else {                                            // levels exausted
			int newLoopCount = PlayerPrefs.GetInt("loopCount", 0);
			newLoopCount ++;
			PlayerPrefs.SetInt ("loopCount", newLoopCount);
			CurrentLevel = 1;
			PlayerPrefs.SetInt ("Newlevel", CurrentLevel);
		}


		moveToFirstScene(true);
	}

	public void moveToFirstScene(bool isLevelComplete){
		// The slider fill runs from 0 to 1 and is passed on as a percentage, and a won boss level
		// always reports 100.
		float fillAmount = LevelBarScript.instance.slider.fillAmount * 100f;
		if (isLevelComplete && GameManager.instance.isBossLevel) {
			fillAmount = 100f;
		}
		StartCoroutine(LevelSelectionUImanager.instance.transitionToFirstScene(ScoreManager.instance.finalScore, fillAmount, GameManager.instance.isBossLevel));
		// The score was already passed to the coroutine as an argument when it started, so
		// clearing it here does not change the transition.
		ScoreManager.instance.finalScore = 0;
	}

	void OnApplicationQuit(){
		if (MovementController.instance.isLevelComplete) {
			ScoreManager.instance.finalizeScore ();
		}
	}

	void OnDestroy(){
	}
}
