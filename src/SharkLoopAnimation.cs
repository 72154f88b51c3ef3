/*
 * After 0.1 seconds, sets dolphin to a fixed pose. For speed seconds it then eases this object's
 * rotation toward 65 degrees about z.
 */
using UnityEngine;
using System.Collections;

public class SharkLoopAnimation : MonoBehaviour 
{
    public Transform dolphin;
    public float speed; 
    public bool clockWiseDirection;
    public bool antiClockWiseDirection;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(SharkFirstTransition());
	}

    IEnumerator SharkFirstTransition()
    {
        yield return new WaitForSeconds(0.1f);

        dolphin.transform.rotation = Quaternion.Euler (-15, -90, 0);
        Quaternion targetRotation = Quaternion.Euler (0, 0, 65);

        float startTime = Time.time;
        // speed serves both as the duration and as the lerp rate; speed 2 runs for 2 seconds with
        // factor 2 * deltaTime.
        float endTime = speed;

        while (Time.time < startTime + endTime)
        {
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, speed * Time.deltaTime);
            yield return null;
        }
    }
}
