/*
 * Holds the unlock state of every level in a static array shared by all instances, paints the
 * level buttons from it, and loads a level's scene when the chosen level is not locked. Completion
 * and failure update the array and save it to PlayerPrefs as a colon-separated string, which
 * fillLevelUnlockStatusArray parses back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelStatusManager : MonoBehaviour {

    /// <summary>
    /// Static so the choice survives the scene load; SetLevelAfterHelpScenes and the completion and
    /// failure updates all act on this index.
    /// </summary>
    static int selectedLevelIndex=0;
	public RawImage[] levelButtons;
 	public Texture2D LockedButton;
	public Texture2D PlaneButton;
	public Texture2D NewButton;
	public Texture2D CompletedButton;
	/// <summary>
	/// Sized by totalLevels_Constant. levelButtons must not have more than 30
	/// entries, or indexing fails.
	/// </summary>
	static int[] levelUnlockStatus = new int[ConstantVariables.totalLevels_Constant]; //0--->Locked, 1--> Unlocked, 2-->CompletedAlready, 3--->Failed
	
	public Text mission_Total_Stars;
	
	void Start () {
         
		// Status values outside 0 to 3 leave the button's texture as it was.
		for(int i=0; i<levelButtons.Length ; i++){
			if(levelUnlockStatus[i]==0){
				levelButtons[i].texture = LockedButton;
			}
			else if(levelUnlockStatus[i]==1){
				levelButtons[i].texture=NewButton;
			}
			else if(levelUnlockStatus[i]==2){
				levelButtons[i].texture=CompletedButton;
			}
			else if(levelUnlockStatus[i]==3){
				levelButtons[i].texture=PlaneButton;
			}
		}

	}

	public void GoToMainMenu(){
        SceneManager.LoadScene(ConstantVariables.MainScene_Name);
    }

    public void selected_Levels(int levelIndex)
    {
        // The index is stored even for a locked level, which then loads nothing.
        selectedLevelIndex = levelIndex;
         if (levelUnlockStatus[levelIndex] != 0) {
            // Index 4 loads Level5.
            SceneManager.LoadScene(ConstantVariables.MissionScene_NamePrefix + (levelIndex + 1));
        }
	}

    public static void SetLevelAfterHelpScenes() {
        if (levelUnlockStatus[selectedLevelIndex] != 0) {
            SceneManager.LoadScene(ConstantVariables.MissionScene_NamePrefix + (selectedLevelIndex + 1));
        }
    }

    public static void increment_completedMission_Count() {
        // Only the first completion unlocks further levels and saves. A failed level (3) becomes
        // completed. The next level is unlocked only while locked, so one done ahead keeps its status.
        if (levelUnlockStatus[selectedLevelIndex] != 2) {
            levelUnlockStatus[selectedLevelIndex] = 2;
            if (selectedLevelIndex < levelUnlockStatus.Length - 1 && levelUnlockStatus[selectedLevelIndex + 1] == 0)
            {
                levelUnlockStatus[selectedLevelIndex + 1] = 1;
            }
            // Also unlocks the level three places ahead when (index + 1) % 3 is 1 and that target
            // is below 29. For example, completing index 3 gives 4 % 3 == 1 and 6 < 29, so index 6
            // becomes 1. A first completion of index 0 from a fresh table saves "2:1:0:1:0:...".
            if ((selectedLevelIndex + 1) % (ConstantVariables.themeIncrementConstant + 1) == 1 && selectedLevelIndex + (ConstantVariables.themeIncrementConstant+1) < levelUnlockStatus.Length - 1)
            {
                levelUnlockStatus[selectedLevelIndex + (ConstantVariables.themeIncrementConstant + 1)] = 1;
            }


            PlayerPrefs.SetString("levelUnlockStatus", getLevelStatusString());
        }
    }

    public static void updateMissionStatus_Fail() {
        // Only a fresh unlocked level turns into failed; completed or already failed levels keep
        // their status and nothing is saved.
        if(levelUnlockStatus[selectedLevelIndex] == 1) {
            levelUnlockStatus[selectedLevelIndex] = 3;
            PlayerPrefs.SetString("levelUnlockStatus", getLevelStatusString());
        }
    }

    public static void fillLevelUnlockStatusArray() {

        string levelString = PlayerPrefs.GetString("levelUnlockStatus", string.Empty);

        // With nothing saved, level 0 starts unlocked and all others locked.
        if (levelString == string.Empty) {

            for (int i = 0; i < levelUnlockStatus.Length; i++) {
                if (i == 0) {
                    levelString += "1:";
                    levelUnlockStatus[i] = 1;
                }
                else {
                    levelString += "0:";
                    levelUnlockStatus[i] = 0;
                }
            }
        }
        else {

            // The trailing colon leaves an empty last piece, which the loop never reads. An entry
            // that does not parse sets that level to 0, locked.
            string[] levelArray = levelString.Split(new char[] { ':' }, levelUnlockStatus.Length + 1);

            for (int i = 0; i < levelUnlockStatus.Length; i++) {
                int.TryParse(levelArray[i], out levelUnlockStatus[i]);
            }
        }
    }

    public static string getLevelStatusString()
	{
		string Return_String = string.Empty;
		
		
		for (int i = 0; i < levelUnlockStatus.Length; i++) {
			Return_String += (levelUnlockStatus[i])+":";
		}
		return Return_String;
	}
}
