/*
 * Loops the object's x scale between scaleX and its starting x scale for as long as it is active.
 * ScaleBig and ScaleSmall each run for about endTime seconds, snap to their target, then start the
 * other.
 */
using UnityEngine;
using System.Collections;

public class SlidingDoorEffect : MonoBehaviour
{
    public float scaleX;
    /// <summary>
    /// Captured in Start before any scaling, so ScaleSmall returns to the true starting width.
    /// </summary>
    float originalScaleX;
    public float endTime = 1;
    // Use this for initialization
    void Start()
    {
        originalScaleX = gameObject.transform.localScale.x;
        StartCoroutine(ScaleBig());
    }
    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator ScaleBig()
    {
        float startTime = Time.time;
        // y and z are read when each coroutine begins, so only x changes.
        Vector3 toScale = new Vector3(scaleX, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        while (Time.time < startTime + endTime)
        {
            // The factor grows from 0 to 1 over endTime while the start point is the current
            // scale, so the scale eases in faster than linear. The final assignment then snaps it
            // exactly.
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, toScale, (Time.time - startTime) / endTime);
            yield return null;
        }
        gameObject.transform.localScale = toScale;
        StartCoroutine(ScaleSmall());
    }
    IEnumerator ScaleSmall()
    {
        float startTime = Time.time;
        Vector3 toScale = new Vector3(originalScaleX, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        while (Time.time < startTime + endTime)
        {
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, toScale, (Time.time - startTime) / endTime);
            yield return null;
        }
        gameObject.transform.localScale = toScale;
        StartCoroutine(ScaleBig());
    }
}
