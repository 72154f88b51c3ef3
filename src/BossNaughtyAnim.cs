/*
 * When a Boss-tagged collider enters this TinyMovement-tagged trigger, counts the boss's active
 * Transforms, turns the portal particles off after 0.2 s and eases the boss toward targetPos.
 * After the move it restores facialObj to resetFacialPos and counts the active Transforms into
 * objCount again.
 */
using System.Collections;
using System.Collections.Generic;
using VacuumShaders.CurvedWorld;
using UnityEngine;

public class BossNaughtyAnim : MonoBehaviour {

    public Transform boss;
    public Transform targetPos;
    public Transform PortalParticleObj;

    public Transform facialObj;

    public Vector3 resetFacialPos;

    private bool movementFlag;
    private int objCount;

    [Space]
    [Header("Timing")]
    public float endTime = 0.5f;
    public float lerpSpeed = 3f;

    void Start () {

        movementFlag = false;
        objCount = 0;
    }
	
	
	void Update () {
		
	}

    void OnTriggerEnter(Collider hit)
    {
        // Both tags must match, so the script on a differently tagged object never reacts.
        if(hit.gameObject.tag == "Boss" && !movementFlag && gameObject.tag == "TinyMovement")
        {
            print("PortalMovement");
            objCount = 0;

            foreach(Transform child in boss.gameObject.GetComponentsInChildren<Transform>())
            {
                if(child.gameObject.activeSelf)
                {
                    objCount++;
                }
            }
            StartCoroutine(OffPortalParticleCoroutine(0.2f));
            StartCoroutine(MoveAtTargetPos());
        }
    }
    
    IEnumerator MoveAtTargetPos()
    {

        float startTime = Time.time;
        Vector3 toPos = targetPos.transform.position;


        while ((Time.time < startTime + endTime))
        {
            // Each frame closes lerpSpeed × deltaTime of the gap to the position captured at the
            // start; over endTime, 3 × 0.5, most but not all of the distance is covered.
            boss.transform.localPosition = Vector3.Lerp(boss.transform.localPosition, toPos, (lerpSpeed) * Time.deltaTime);

            yield return null;
        }

        ResetFacialExpBoss();

        objCount = 0;

        foreach (Transform child in boss.gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.gameObject.activeSelf)
            {
                objCount++;
            }
        }

        
        
    }
        
    void ResetFacialExpBoss()
    {
        facialObj.transform.localPosition = resetFacialPos;
    }

    IEnumerator OffPortalParticleCoroutine(float time)
    {

        yield return new WaitForSeconds(time);
        PortalParticleObj.gameObject.SetActive(false);
    }
}
