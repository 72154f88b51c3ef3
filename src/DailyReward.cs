using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// References for one day's tile, filled and toggled by DailyRewardHandler.
/// </summary>
public class DailyReward : MonoBehaviour {

    public Text text_day;
    public Text text_reward;

    public RectTransform star;

    public RawImage done;
    public RectTransform claim;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
