/*
 * Swings the object's Y rotation around an endless loop of four legs: StartRotation to -90, back,
 * StartRotation to 90, back. Each leg lasts endTime seconds and starts the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotatingCannonsCoroutine : MonoBehaviour
{
    public static RotatingCannonsCoroutine instance;

    public bool RightRotation;
    public bool LeftRotation;

    private float clockwiseAngle;
    private float AntiClockwiseAngle;
    private float StartRotation;

    [HideInInspector]
    public bool camTransitionTrigger;
    public float endTime = 1.0f;


    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        

        if (RightRotation)
        {
            StartRotation = 180;
        }

        // LeftRotation is checked second, so it wins when both flags are set; with neither set,
        // StartRotation stays 0.
        if (LeftRotation)
        {
            StartRotation = 360;

        }

        clockwiseAngle = 90;
        AntiClockwiseAngle = -90;

        StartCoroutine(FirstTransition());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator FirstTransition()
    {
        
        float startTime = Time.time;
        // The fraction runs from 0 to 1 over endTime. After the loop, the rotation snaps to the
        // exact target so frame timing leaves no offset. An endTime of 0 skips the loop and only
        // snaps.
        while (Time.time < startTime + endTime)
        {
            // Quaternion.Lerp follows the shortest arc, and 360 is the same heading as 0, so both
            // 360 to -90 and 180 to -90 (270) are 90 degree swings.
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, StartRotation, 0), Quaternion.Euler(0, AntiClockwiseAngle, 0), (Time.time - startTime) / endTime);
            yield return null;
        }

        transform.rotation = Quaternion.Euler(0, AntiClockwiseAngle, 0);
        StartCoroutine(SecondTransition());
    }

    IEnumerator SecondTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, AntiClockwiseAngle, 0), Quaternion.Euler(0, StartRotation, 0), (Time.time - startTime) / endTime);
            yield return null;
        }

        transform.rotation = Quaternion.Euler(0, StartRotation, 0);
        StartCoroutine(ThirdTransition());
    }

    IEnumerator ThirdTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, StartRotation, 0), Quaternion.Euler(0, clockwiseAngle, 0), (Time.time - startTime) / endTime);
            yield return null;
        }

        transform.rotation = Quaternion.Euler(0, clockwiseAngle, 0);
        StartCoroutine(FourthTransition());
    }

    IEnumerator FourthTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, clockwiseAngle, 0), Quaternion.Euler(0, StartRotation, 0), (Time.time - startTime) / endTime);
            yield return null;
        }

        transform.rotation = Quaternion.Euler(0, StartRotation, 0);
        StartCoroutine(FirstTransition());
    }
}
