/*
 * Shows a hit badge the first time the player passes this trigger. This happens only when
 * MissedOppDashEffect.firstOppMissFlag equals 1 and missedFlag is false. The coroutine waits a
 * frame, squashes the badge to y 0.3, shows it and stores 0 under FirstOppMissed. Update then
 * grows the badge's scale toward y 0.8 on each frame it is active.
 */
using System.Collections;
using UnityEngine;

public class FirstOpponentMissed : MonoBehaviour
{
    public Transform HitBadge;
    Vector3 toScaleHitBadge;
    bool triggerFlag;
    // Use this for initialization
    void Start()
    {
        triggerFlag = false;
        if (HitBadge.gameObject != null)
        {
            HitBadge.gameObject.SetActive(false);
            toScaleHitBadge = new Vector3(0.25f, 0.8f, 1.8f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (HitBadge.gameObject.activeSelf)
        {
            HitBadge.gameObject.transform.localScale = Vector3.Lerp(HitBadge.gameObject.transform.localScale, toScaleHitBadge, 3f * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            if (triggerFlag == false && MissedOppDashEffect.instance.missedFlag == false)
            {
                // triggerFlag lets only the first qualifying entry count. When the stored flag is
                // not 1, the badge is hidden instead.
                triggerFlag = true;
                if (MissedOppDashEffect.firstOppMissFlag == 1)
                    StartCoroutine(HitBadgeEntryEffect());
                else
                    HitBadge.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator HitBadgeEntryEffect()
    {
        yield return null;
        if (HitBadge.gameObject != null)
        {
            HitBadge.gameObject.transform.localScale = new Vector3(0.25f, 0.3f, 1.8f);
            HitBadge.gameObject.SetActive(true);
            PlayerPrefs.SetInt("FirstOppMissed", 0);

        }
        else
        {
            Debug.LogError("HitBadge GameObject is missing");
        }
        toScaleHitBadge = new Vector3(0.25f, 0.8f, 1.8f);
    }
}
