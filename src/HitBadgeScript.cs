/*
 * Shows a badge the first time the player passes through this collider, but only on the first play
 * loop, then grows it in height. OnTriggerEnter gates the hit and starts a coroutine. After one
 * frame the coroutine shrinks the badge's Y, marks it shown and activates it, and Update then
 * eases the scale toward the stored target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitBadgeScript : MonoBehaviour
{
    public Transform HitBadge;

    private Vector3 toScaleHitBadge;
    private bool hitMeColliderFlag;
    private bool badgeShown;

    // Start is called before the first frame update
    void Start()
    {
        hitMeColliderFlag = false;
        badgeShown = false;
        if (HitBadge.gameObject != null) {
            HitBadge.gameObject.SetActive(false);
            toScaleHitBadge = new Vector3(0.25f,0.8f,1.8f);
        }
    }

    // Update is called once per frame
    void Update() {
        if (badgeShown && HitBadge.gameObject != null && HitBadge.gameObject.activeSelf) {
            HitBadge.gameObject.transform.localScale = Vector3.Lerp(HitBadge.gameObject.transform.localScale, toScaleHitBadge, 3 * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider hit) {
        // The flag blocks repeat hits on this object. The static MissedOppDashEffect instance must
        // exist when the trigger fires.
        if (hit.gameObject.tag == "Player" && !hitMeColliderFlag && gameObject.tag == "HitMeCollider" && !(MissedOppDashEffect.instance.missedFlag)) { //Only when player hits
            hitMeColliderFlag = true;

            // GetInt returns 0 for an absent key, so a fresh install counts as the first loop and
            // shows the badge.
            if (PlayerPrefs.GetInt("loopCount") < 1) { 
                if (HitBadge.gameObject != null) {
                    StartCoroutine(HitBadgeEntryEffect());
                }
            }
            else {
                HitBadge.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator HitBadgeEntryEffect() {
        yield return null;

        if (HitBadge.gameObject != null) {
            // Starts short at Y 0.3, and Update eases Y up toward 0.8 once badgeShown is set.
            HitBadge.gameObject.transform.localScale = new Vector3(0.25f, 0.3f, 1.8f);
            badgeShown = true;
            HitBadge.gameObject.SetActive(true);
        }
        else {
            Debug.LogError("HitBadge GameObject is missing");
        }
        toScaleHitBadge = new Vector3(0.25f, 0.8f, 1.8f);
    }
}
