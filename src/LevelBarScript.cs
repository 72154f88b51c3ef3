/*
 * Drives a level progress bar. Static setters reach the single instance set in Awake to write the
 * level labels and tuning values, and sliderUpdate fills the bar and slides a tracker along it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBarScript : MonoBehaviour
{
    public static LevelBarScript instance;

    public Text currentLevelNum;
    public Text nexttLevelNum;
    public Image slider;
    public Image movingTracker;

    [HideInInspector] public float fillValue;
    private float progressBooster;
    private float hitsToCompleteLevel = 1;

    /// <summary>
    /// These setters go through instance, so Awake must have run first.
    /// </summary>
    public static int CurrentLevel {
        set { instance.SetPrefixForLevelNumbers(value, instance.currentLevelNum);}
    }
    public static int SetNextLevel {
        set {  instance.SetPrefixForLevelNumbers(value, instance.nexttLevelNum); }
    }
    public static float SetHitsToCompleteLevel {
        set { instance.hitsToCompleteLevel = value; }
    }
    public static float SetProgressBoosterValue {
        set {  instance.progressBooster = value; }
    }

    private void Awake(){
        instance = this;
        hitsToCompleteLevel = 1;
        progressBooster = 1;
    }

    void Start()
    {
        slider.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void resetSlider() {
        slider.fillAmount = 0;
    }

    public void sliderUpdate(int distanceUpdate) {
        // With fillValue 0.01, distance 30 and booster 1, the fill is 0.3. fillAmount is kept
        // within 0 to 1, and the tracker's x is bar width times that fill, so a 600-wide bar puts
        // it at 180.
        slider.fillAmount = fillValue * distanceUpdate * progressBooster;
        movingTracker.GetComponent<RectTransform>().anchoredPosition = new Vector3(slider.rectTransform.sizeDelta.x * slider.fillAmount, 90, 0);
    }

    private string SetPrefixForLevelNumbers(int levelNo, Text levelText) {
        // Pads single digits, so 7 shows as "07" and 12 as "12".
        if (levelNo >= 10) {
            levelText.text = levelNo.ToString();
        }
        else {
            levelText.text = "0" + levelNo;
        }
        return levelText.text;
    }
}
