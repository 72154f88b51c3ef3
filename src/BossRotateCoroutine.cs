/*
 * Turns this object toward Y = rotateY for up to six seconds and, three seconds in, starts a
 * second coroutine that eases it back to identity rotation and snaps there after 2.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossRotateCoroutine : MonoBehaviour
{
    private bool phaseTwoStarted;

    public float rotateY = 130f;

    
	void Start ()
    {
		StartCoroutine(BossTurnAnim());

        // StartCoroutine runs BossTurnAnim only to its first yield, and the phase check comes
        // after that yield, so the flag is already false when read.
        phaseTwoStarted = false;

	}
	
	
	void Update ()
    {
		
    }

    IEnumerator BossTurnAnim()
    {

        float startTime = Time.time;
        float endTime = 6f;

        Quaternion toRot = Quaternion.Euler(0f, rotateY, 0f);

        while ((Time.time < startTime + endTime ))
        {
            gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, toRot, (1.1f) * Time.deltaTime);

            yield return null;

            if (Time.time > startTime + 3f && !phaseTwoStarted)
            { 
                phaseTwoStarted = true;
                // From here both coroutines write the rotation each frame; the return pull at rate
                // 3 outweighs the turn at 1.1.
                StartCoroutine(BossTurnAnimPhaseII());
            }
            
        }
    }

    IEnumerator BossTurnAnimPhaseII()
    {
        float startTime = Time.time;
        float endTime = 2.5f;

        Quaternion toRot = Quaternion.Euler(0f, 0f, 0f);

        while ((Time.time < startTime + endTime))
        {
            gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, toRot, (3f) * Time.deltaTime);

            yield return null;
        }

        gameObject.transform.localRotation = toRot;
    }
}
