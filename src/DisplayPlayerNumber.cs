/*
 * Shows a badge with the count of player entries whose stored stat is 0, 1 or 2, and keeps the
 * badge shaking while that count is above zero. Start tallies the entries once and sets the badge;
 * the two shake methods then call each other endlessly through iTween completion callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayPlayerNumber : MonoBehaviour
{
    public Text text_displayNewCharacter;
    float dur;
    float effDelay;
    void Start()
    {
        int unlockedCount = 0, lockedCount = 0;

        if (PlayerList.instance != null)
        {
            // Entries from index 2 up to and including the list's count are checked. A value
            // counts toward lockedCount only when it lies in 0..2, so 3 or more, and negatives,
            // are skipped.
            for (int i = 2; i <= PlayerList.instance.players.Count; i++)
            {
                if (PlayerPresfManager.playersStatsValue[i] >= 2)
                {
                    unlockedCount++;
                }
                if (PlayerPresfManager.playersStatsValue[i] >= 0 && PlayerPresfManager.playersStatsValue[i] < 3)
                {
                    lockedCount++;
                }
            }

            text_displayNewCharacter.transform.parent.gameObject.SetActive(lockedCount > 0 ? true : false);
            text_displayNewCharacter.text = lockedCount.ToString();

            if (lockedCount > 0)
            {
                ShakeEffectRight();
            }
            else
                iTween.Stop(gameObject);


            dur = 1f;
            effDelay = 1f;
        }
    }

    void ShakeEffectRight()
    {
        text_displayNewCharacter.transform.parent.eulerAngles = new Vector3(0f, 0f, 30f);
        // Tilts the parent to 30 degrees, then springs it back to 0. On completion iTween calls
        // ShakeEffectLeft on this object, which mirrors this with -30 and calls back here.
        iTween.RotateTo(text_displayNewCharacter.transform.parent.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", dur, "easetype", iTween.EaseType.easeOutElastic, "delay", effDelay, "oncomplete", "ShakeEffectLeft", "oncompletetarget", gameObject));
    }

    void ShakeEffectLeft()
    {
        text_displayNewCharacter.transform.parent.eulerAngles = new Vector3(0f, 0f, -30f);
        iTween.RotateTo(text_displayNewCharacter.transform.parent.gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", dur, "easetype", iTween.EaseType.easeOutElastic, "delay", effDelay, "oncomplete", "ShakeEffectRight", "oncompletetarget", gameObject));
    }

}
