/*
 * Reads the level to play from PlayerPrefs, labels a fixed set of level buttons with the block of
 * level numbers that contains it, animates a marker onto its button and then loads the matching
 * level scene. Awake derives selectedLevel, indexSelectedLevel and levelChanged. Start marks
 * completed buttons, shows star counts and launches moveToTarget. moveToTarget relabels the
 * buttons in thirds as it slides the background panels along. Level 1 then goes straight to
 * LoadScene. Higher levels run NewLevelUnlocked when the level differs from the previous map load,
 * or MoveTONewTarget(false) otherwise, and both paths end in LoadScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelsMap : MonoBehaviour
{
    public RectTransform target;
    public RawImage[] levels;

    private RectTransform _rectTransform;

    public RectTransform[] bgs;

    private Vector3[] initialPos;

    /// <summary>
    /// Rightmost x reached so far; each background shift puts a panel 1024 units past it and then
    /// updates it.
    /// </summary>
    private float lastPosX;

    private float myActualPos;

    /// <summary>
    /// One-based position of selectedLevel among the buttons, kept in 1..levels.Length, with
    /// levels.Length + 1 marking a level that starts a new block (see Awake).
    /// </summary>
    private int indexSelectedLevel;

    public int selectedLevel = 1;

    /// <summary>
    /// moveToTarget shifts a panel when selectedLevel exceeds this value, this value plus
    /// numOfbuttonsOnScreen, and this value plus twice that.
    /// </summary>
    private int targetShift;

    private Text[] numbers;

    private int levelNumMult;

    private int numOfbuttonsOnScreen;

    private Vector3 backUpPos = Vector3.zero;

    public Texture completedLevel;

    public Texture normalTexture;

    /// <summary>
    /// Zero-based index of the last button drawn completed, derived in Start from selectedLevel
    /// modulo the button count.
    /// </summary>
    private int lvlCompleted;

    public RawImage leftDoor;
    public RawImage rightDoor;

    public RectTransform[] _stars;

    public bool levelChanged = false;

    public bool deletePres = false;

    /// <summary>
    /// Static, so it keeps the level seen on the previous map load while the app runs; Awake
    /// compares against it to set levelChanged.
    /// </summary>
    private static int PreviousLevel = 0;

    public bool testing = false;

    public Transform effect, unlockEffect;

    RectTransform backUpRect;

    public int levelToPlay;

    private void Awake()
    {
        // Clears every saved key, including the playing level and star counts, before anything
        // below reads them.
        if (deletePres)
            PlayerPrefs.DeleteAll();

        if(!testing)
            selectedLevel = PlayerPrefs.GetInt("playingLevel", 1);

        // PreviousLevel starts at 0, so on the first load in a session any positive level counts
        // as changed.
        levelChanged = PreviousLevel != selectedLevel ? true : false;
        PreviousLevel = selectedLevel;

        _rectTransform = transform.GetComponent<RectTransform>();

        numOfbuttonsOnScreen = 10;
        foreach (RectTransform r in _stars) r.gameObject.SetActive(false);
        indexSelectedLevel = selectedLevel;

        // Wraps levels past the button count. With 30 buttons: level 45 gives 15, level 60 gives 0
        // which becomes 30, and level 61 gives 1 which becomes 31, one past the last button, a
        // case the coroutines treat separately.
        if (selectedLevel > levels.Length)
        {
            indexSelectedLevel = selectedLevel % levels.Length;
            if (indexSelectedLevel == 1 || indexSelectedLevel == 0)
            {
                if (indexSelectedLevel == 0)
                    indexSelectedLevel = levels.Length;
                else
                    indexSelectedLevel = levels.Length + 1;
            }
        }
    }

    void DisplayGotStars()
    {
        // Starts numOfbuttonsOnScreen buttons before the selected one and wraps negatives by the
        // button count; for example, index 3 with 30 buttons gives j = 2 - 10 + 30 = 22.
        int lvlAbs, i = indexSelectedLevel - 1, j = i - numOfbuttonsOnScreen;

        lvlAbs = levels.Length;
        if (j < 0 )
            j = j + lvlAbs;

        int starKeyNumber = 0;
        for (int f = 0; f < numOfbuttonsOnScreen; f++)
        {
            // Wraps j back to the first button at 30, so index 3 visits buttons 22-29 and then 0
            // and 1.
            if (j >= 30)
                j = 0;

            // Star keys repeat every ten buttons: button 22 reads GotStars_3 and button 0 reads
            // GotStars_1.
            starKeyNumber = (j % numOfbuttonsOnScreen) + 1;
            _stars[j].GetChild(0).GetComponent<Text>().text = "" + PlayerPrefs.GetInt("GotStars_" + starKeyNumber);
            j++;
        }


    }

	// Use this for initialization
	void Start ()
	{
        DisplayGotStars();

		leftDoor.rectTransform.gameObject.SetActive (false);
		rightDoor.rectTransform.gameObject.SetActive (false);
        
		// WaitForSeconds in the coroutines uses scaled time, so this keeps their delays at normal
		// speed.
		Time.timeScale = 1;

        // With 30 buttons: level 5 gives 4, so buttons 0-4 get the completed texture and stars
        // show on 0-3; level 30 gives 29; level 31 gives 0.
        lvlCompleted = selectedLevel % levels.Length;
        lvlCompleted = lvlCompleted == 0 ? levels.Length - 1 : (lvlCompleted - 1);
        
        for (int i = 0; i < levels.Length; i++)
        {
            if (i <= lvlCompleted)
            {
                levels[i].texture = completedLevel;
                if (i < lvlCompleted)
                {
                    _stars[i].gameObject.SetActive(true);
                }
            }
        }
        initialPos = new Vector3[bgs.Length];

        myActualPos = _rectTransform.localPosition.x;

        // lastPosX ends as the x of the last background, the starting point for the shifts in
        // moveToTarget.
        for (int i = 0; i < bgs.Length; i++)
        {
            
            initialPos[i] = bgs[i].localPosition;
            lastPosX = initialPos[i].x;
        }

        // Start of the current block minus half a screen of buttons, floored at levels.Length -
        // numOfbuttonsOnScreen / 2. With 30 buttons: level 45 gives 30 - 5 = 25, level 65 gives 60
        // - 5 = 55, and level 5 gives -5, which is raised to 25.
        targetShift = levels.Length * (selectedLevel / levels.Length) - numOfbuttonsOnScreen / 2;
        if (targetShift <= (levels.Length - numOfbuttonsOnScreen / 2))
            targetShift = levels.Length - numOfbuttonsOnScreen / 2;

        numbers = new Text[levels.Length];
        // Labels begin as 1..levels.Length; moveToTarget overwrites thirds of them for higher
        // levels.
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i] = levels[i].transform.GetChild(0).GetComponent<Text>();
            numbers[i].text = ""+(i+1);
        }

        GiveNumbers();

        // Both branches start moveToTarget; the first run also records the firstTime flag.
        if(PlayerPrefs.GetInt("firstTime")==0)
        {
            PlayerPrefs.SetInt("firstTime", 1);
            StartCoroutine(moveToTarget());
        }
        else
        {
            StartCoroutine(moveToTarget());
        }
	}

    void GiveNumbers()
    {

    }

    IEnumerator moveToTarget()
    {
        // First shift. With 30 buttons and level 45 (targetShift 25), buttons 0-9 become 31-40.
        // Because the block start is nonzero, buttons 20-29 become 21-30 and are drawn completed
        // with stars.
        if (selectedLevel > targetShift)
        {
            bgs[0].localPosition = new Vector3(lastPosX + 1024f, bgs[0].localPosition.y, bgs[0].localPosition.z);
            lastPosX = bgs[0].localPosition.x;

            int j = 0, removeExtra = levels.Length / 3;
            // Start of the current block, floored at levels.Length; this local hides the field of
            // the same name.
            int levelNumMult = (selectedLevel / levels.Length) * levels.Length;

            levelNumMult = levelNumMult < levels.Length ? levels.Length : levelNumMult;

            for (int i = 0; i < removeExtra; i++)
            {
                j++;
                numbers[i].text = "" + (j + levelNumMult);
                // With more than 20 completed buttons, the relabelled first third goes back to the
                // normal texture.
                if (lvlCompleted > 20)
                    levels[i].texture = normalTexture;
            }
            j = 0;
            int removeRemaining = levels.Length - levels.Length / 3;
            // The block start is 0 or a multiple of levels.Length, so with at least two buttons
            // this holds once selectedLevel reaches levels.Length.
            if (((selectedLevel / levels.Length) * levels.Length) >= 2)
            {
                for (int i = removeRemaining; i < levels.Length; i++)
                {
                    j++;
                    int levelNumber = j + (selectedLevel / levels.Length) * levels.Length - numOfbuttonsOnScreen;
                    numbers[i].text = "" + levelNumber;
                    if(lvlCompleted <=removeRemaining)
                    {
                        levels[i].texture = completedLevel;
                        if (lvlCompleted < removeRemaining)
                            _stars[i].gameObject.SetActive(true);
                    }
                }
            }
        }
        // Second shift: for level 45, 45 > 35, so buttons 10-19 become 41-50.
        if (selectedLevel > (targetShift + numOfbuttonsOnScreen))
        {
            bgs[1].localPosition = new Vector3(lastPosX + 1024f, bgs[1].localPosition.y, bgs[1].localPosition.z);
            lastPosX = bgs[1].localPosition.x;
            int j = 0, removeExtra = levels.Length / 3;
            for (int i = removeExtra; i < removeExtra * 2; i++)
            {
                j++;
                int levelNumber = j + (selectedLevel / levels.Length) * levels.Length + removeExtra;
                numbers[i].text = "" + levelNumber;
            }
        }

        // Third shift, for levels late in a block. With 30 buttons and level 56 (targetShift 25),
        // buttons 20-29 become 51-60, the first panel moves on again, and buttons 0-9 become
        // 61-70, overwriting the labels set above.
        if (selectedLevel > (targetShift + numOfbuttonsOnScreen * 2))
        {
            bgs[2].localPosition = new Vector3(lastPosX + 1024f, bgs[2].localPosition.y, bgs[2].localPosition.z);
            int j = 0, removeRemaining = levels.Length - levels.Length / 3;
            lastPosX = bgs[2].localPosition.x;
            for (int i = removeRemaining; i < levels.Length; i++)
            {
                j++;
                int levelNumber = j + (selectedLevel / levels.Length) * levels.Length + removeRemaining;
                numbers[i].text = "" + levelNumber;
            }

            bgs[0].localPosition = new Vector3(lastPosX + 1024f, bgs[0].localPosition.y, bgs[0].localPosition.z);
            lastPosX = bgs[0].localPosition.x;
            j = 0;
            int removeExtra = levels.Length / 3;
            int levelNumMult = (1 + selectedLevel / levels.Length) * levels.Length;
            levelNumMult = levelNumMult < levels.Length ? levels.Length : levelNumMult;
            for (int i = 0; i < removeExtra; i++)
            {
                j++;
                numbers[i].text = "" + (j + levelNumMult);
            }
        }

        // Above level 1 the marker starts on the previous button, where the unlock animation plays
        // before it moves on.
        if (selectedLevel > 1)
        {
            Vector3 screenPos = Vector3.zero;

            Vector3 tempPos = Vector3.zero;

            tempPos = new Vector3(levels[indexSelectedLevel - 2].rectTransform.position.x,
                                  levels[indexSelectedLevel - 2].rectTransform.position.y,
                                  levels[indexSelectedLevel - 2].rectTransform.position.z);

            target.position = tempPos;
            screenPos = Camera.main.WorldToScreenPoint(tempPos);

            // The wrapped index has no button of its own, so the marker starts just under the last
            // button instead.
            if (indexSelectedLevel == levels.Length + 1)
            {
                tempPos = new Vector3(levels[levels.Length - 1].rectTransform.position.x,
                                  levels[levels.Length - 1].rectTransform.position.y - 10f,
                                  levels[levels.Length - 1].rectTransform.position.z);
                target.position = tempPos;
                screenPos = Camera.main.WorldToScreenPoint(tempPos);
            }

            Vector3 tempVector = Camera.main.WorldToScreenPoint(levels[indexSelectedLevel - 2].rectTransform.position);
            
            // Scrolls the map when the button sits in the upper half of the screen. On a
            // 1920-pixel screen with the button at 1500, the map's local y becomes 1920 - (1500 -
            // 960) = 1380.
            if (screenPos.y > Screen.height * 0.5f)
            {
                _rectTransform.localPosition = new Vector3(_rectTransform.localPosition.x,
                                                           Screen.height - (screenPos.y - Screen.height * 0.5f),
                                                           _rectTransform.localPosition.z);
            }


            // levelChanged chooses the animated unlock path; otherwise MoveTONewTarget(false)
            // snaps the marker into place.
            if (!levelChanged)
            {
                StartCoroutine(MoveTONewTarget(false));
            }
            else
            StartCoroutine(NewLevelUnlocked());
        }
        else
        {

            // Waits one frame before reading button positions.
            yield return null;

            Vector3 pos = new Vector3(levels[selectedLevel - 1].rectTransform.position.x,
                                      levels[selectedLevel - 1].rectTransform.position.y - 10f,
                                      levels[selectedLevel - 1].rectTransform.position.z);
            target.position = pos;

            // For a new level, the first button shows the normal texture while the marker shrinks
            // from six times its size.
            if (levelChanged)
            {
                levels[selectedLevel - 1].texture = normalTexture;
                target.localScale = new Vector3(6, 6, 6);
                iTween.ScaleTo(target.gameObject, iTween.Hash("delay", 0.1f, "scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", iTween.EaseType.linear));
            }
            else
                iTween.ScaleTo(target.gameObject, iTween.Hash("delay", 0.1f, "scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", iTween.EaseType.linear));

            yield return new WaitForSeconds(1f);

            levels[selectedLevel - 1].texture = completedLevel;

            StartCoroutine(LoadScene());

            if (levelChanged)
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(levels[indexSelectedLevel - 1].rectTransform.position);
                // The depth factor is 0.5 for buttons in the top quarter of the screen, else 1. In
                // this branch selectedLevel is at most 1, so the next line makes it 1.
                float z = screenPos.y > Screen.height * 0.75f ? 0.5f : 1f;
                z = selectedLevel < 5 ? 1f : z;
                effect.position = new Vector3(levels[indexSelectedLevel - 1].transform.position.x,
                                              levels[indexSelectedLevel - 1].transform.position.y - 10f,
                                              levels[indexSelectedLevel - 1].transform.position.z * z);
                effect.gameObject.SetActive(true);
            }
        }
    }
    IEnumerator LoadScene()
    {
        float duration = 1f;
        // Buttons before the fifth also shift the map 80 units right while it moves to z -150.
        float xValue = indexSelectedLevel < 5 ? _rectTransform.localPosition.x + 80f : _rectTransform.localPosition.x;
        iTween.MoveTo(_rectTransform.gameObject, iTween.Hash("x", xValue, "z", -150f, "time", duration, "easeType", iTween.EaseType.linear, "isLocal", true));

        // Waits a quarter second past the tween before loading.
        yield return new WaitForSeconds(duration + 0.25f);

        // Level numbers cycle through the build's scene count minus four. With 14 scenes that is
        // 10, so level 23 loads (22 % 10) + 1, which is Level3.
        int totalAvailableScenes = SceneManager.sceneCountInBuildSettings - 4;
        int sceneNum = (selectedLevel - 1) % totalAvailableScenes + 1;
        PlayerPrefs.SetInt("home", 1);
        if(!testing)
            SceneManager.LoadScene("Level" + sceneNum);
    }


    IEnumerator NewLevelUnlocked()
    {
        // Depth factor for the unlock effect: 0.5 for high buttons, forced to 1 below level 5.
        float zPos = 1f;
        // Wrapped case: the finished level is on the last button, so its star pops from 15 times
        // its scale and the effect and shake play there.
        if (indexSelectedLevel == levels.Length + 1)
        {
            levels[0].texture = normalTexture;

            levels[levels.Length - 1].texture = normalTexture;
            _stars[levels.Length - 1].localScale = new Vector3(15, 15, 15);
            _stars[levels.Length - 1].gameObject.SetActive(true);
            iTween.ScaleTo(_stars[levels.Length - 1].gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.5f, "easeType", iTween.EaseType.easeInBack));

            Vector3 tempPos = Camera.main.WorldToScreenPoint(levels[levels.Length - 1].rectTransform.position);

            zPos = tempPos.y > Screen.height * 0.75f ? 0.5f : 1f;

            yield return new WaitForSeconds(0.75f);

            zPos = selectedLevel < 5 ? 1f : zPos;

            unlockEffect.position = new Vector3(levels[levels.Length - 1].transform.position.x,
                                          levels[levels.Length - 1].transform.position.y - 10f,
                                          levels[levels.Length - 1].transform.position.z * zPos);

            unlockEffect.gameObject.SetActive(true);
            iTween.ShakePosition(levels[levels.Length - 1].gameObject, iTween.Hash("x", 2f, "y", 2.2f, "time", 0.5f));

            levels[levels.Length - 1].texture = completedLevel;

        }
        else
        {

            // Otherwise the star, shake and effect go to the previous button (index - 2), and the
            // current button waits in the normal texture. The height threshold here is 65% rather
            // than 75%.
            levels[indexSelectedLevel - 1].texture = normalTexture;

            _stars[indexSelectedLevel - 2].localScale = new Vector3(15, 15, 15);
            _stars[indexSelectedLevel - 2].gameObject.SetActive(true);
            iTween.ScaleTo(_stars[indexSelectedLevel - 2].gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.5f, "easeType", iTween.EaseType.easeInBack));

            Vector3 tempPos = Camera.main.WorldToScreenPoint(levels[indexSelectedLevel - 2].rectTransform.position);

            zPos = tempPos.y > Screen.height * 0.65f ? 0.5f : 1f;
            zPos = selectedLevel < 5 ? 1f : zPos;
            
            yield return new WaitForSeconds(0.75f);

            iTween.ShakePosition(levels[indexSelectedLevel - 2].gameObject, iTween.Hash("x", 2f, "y", 2.2f, "time", 0.5f));
            unlockEffect.position = new Vector3(levels[indexSelectedLevel - 2].transform.position.x,
                                         levels[indexSelectedLevel - 2].transform.position.y - 10f,
                                         levels[indexSelectedLevel - 2].transform.position.z * zPos);
            unlockEffect.gameObject.SetActive(true);
            

        }

        // Hands over to the marker move, which plays the completion effect and loads the scene.
        StartCoroutine(MoveTONewTarget(true));
        
    }

    /// <summary>
    /// Calls with true come only from NewLevelUnlocked, which runs only when levelChanged is set,
    /// so the effects below play exactly on the unlock path.
    /// </summary>
    IEnumerator MoveTONewTarget(bool isNewLevelUnlocked)
    {
        float duration = 0f;

        // Wrapped case: the marker travels from under the last button to under the first; without
        // an unlock it starts there and moves in zero time.
        if (indexSelectedLevel == levels.Length + 1)
        {
            if (isNewLevelUnlocked)
            {
                levels[0].texture = normalTexture;
                duration = 1f;
            }
            else
            {
                levels[levels.Length - 1].texture = completedLevel;
                duration = 0f;
                target.position = new Vector3(levels[levels.Length - 1].rectTransform.position.x,
                                      levels[levels.Length - 1].rectTransform.position.y - 10f,
                                      levels[levels.Length - 1].rectTransform.position.z);
            }
            iTween.MoveTo(target.gameObject, iTween.Hash("position", new Vector3(levels[0].rectTransform.position.x, levels[0].rectTransform.position.y-10f, levels[0].rectTransform.position.z), "time", duration, "easeType", iTween.EaseType.linear));
        }
        else
        {
            // Without an unlock, the marker is placed under the button and the zero-time tween
            // lifts it to the button's own position; with an unlock, it glides there over one
            // second.
            if (isNewLevelUnlocked)
            {
                levels[indexSelectedLevel - 1].texture = normalTexture;
                duration = 1f;
            }
            else
            {
                levels[indexSelectedLevel - 1].texture = completedLevel;
                duration = 0f;
                target.position = new Vector3(levels[indexSelectedLevel - 1].rectTransform.position.x,
                                      levels[indexSelectedLevel - 1].rectTransform.position.y - 10f,
                                      levels[indexSelectedLevel - 1].rectTransform.position.z);

            }
                iTween.MoveTo(target.gameObject, iTween.Hash("position", new Vector3(levels[indexSelectedLevel - 1].rectTransform.position.x, levels[indexSelectedLevel - 1].rectTransform.position.y, levels[indexSelectedLevel - 1].rectTransform.position.z), "time", duration, "easeType", "linear"));
                
            }
        

        // Waits out the tween plus a short margin before marking the button done.
        yield return new WaitForSeconds(duration + 0.1f);
        if (indexSelectedLevel == levels.Length + 1)
        {
            levels[0].texture = completedLevel;
            backUpPos = levels[0].rectTransform.position;
            backUpRect = levels[0].rectTransform;
            if (levelChanged)
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(levels[0].rectTransform.position);
                // Unlike the other branch, no below-level-5 override applies here.
                float z = screenPos.y > Screen.height * 0.75f ? 0.5f : 1f;
                effect.position = new Vector3(levels[0].transform.position.x,
                                              levels[0].transform.position.y - 10f,
                                              levels[0].transform.position.z * z);
                effect.gameObject.SetActive(true);
            }
        }
        else
        {
            backUpPos = levels[indexSelectedLevel - 1].rectTransform.position;
            levels[indexSelectedLevel - 1].texture = completedLevel;
            if (levelChanged)
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(levels[indexSelectedLevel - 1].rectTransform.position);
                float z = screenPos.y > Screen.height * 0.75f ? 0.5f : 1f;
                z = selectedLevel < 5 ? 1f : z;
                effect.position = new Vector3(levels[indexSelectedLevel - 1].transform.position.x,
                                              levels[indexSelectedLevel - 1].transform.position.y-10f,
                                              levels[indexSelectedLevel - 1].transform.position.z * z);
                effect.gameObject.SetActive(true);
            }
            backUpRect = levels[indexSelectedLevel - 1].rectTransform;
        }

        // Each path through the map ends here by loading the level scene.
        StartCoroutine(LoadScene());
    }
}
