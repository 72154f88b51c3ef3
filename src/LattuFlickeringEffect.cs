/*
 * Spins and wobbles the object through a chain of four 0.1 s rotation steps that restart one
 * another, tilting left, level, right, level on Z. From the second cycle on, FirstTransition
 * narrows both tilts by 1 degree, so the wobble dies down. Once a tilt would cross zero, it is
 * pinned at 0, coroutines are stopped and the component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LattuFlickeringEffect : MonoBehaviour
{
    public bool isOpponent = true;
    public bool isBoss;
    private float endTime = 0.1f;
    private float RightRotateAngle;
    private float LeftRotateAngle;
    private float StartRotation;
    private float rotationMultiplier = 90.0f;
    private int wobbleCycles;
    private bool speedAchieved;

    // Start is called before the first frame update
    void Start()
    {
        StartRotation = 0;
        // isOpponent is checked first and defaults to true, so isBoss takes effect only when
        // isOpponent is off.
        if (isOpponent) {
            LeftRotateAngle = -7;
            RightRotateAngle = 7;
        }
        else if (isBoss) {
            LeftRotateAngle = -15;
            RightRotateAngle = 15;
        }
        else {
            LeftRotateAngle = -10;
            RightRotateAngle = 10;
        }
        StartCoroutine(FirstTransition());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator FirstTransition() {
        if (wobbleCycles > 0) {
            LeftRotateAngle += 1;
            RightRotateAngle -= 1;
        }

        // With ±7 the tilts run 7, 6, … 0 over eight cycles. The ninth cycle's narrowing pushes
        // LeftRotateAngle to 1, ending the wobble after about 3.2 s. ±10 ends on cycle 12 and ±15
        // on cycle 17.
        if (LeftRotateAngle > 0 || RightRotateAngle < 0) {
            LeftRotateAngle = 0;
            RightRotateAngle = 0;
            StopAllCoroutines();
            speedAchieved = true;
            gameObject.transform.GetComponent<LattuFlickeringEffect>().enabled = false;
        }


        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            // Yaw targets are multiples of −22.5 × 90 = −2025°, which as a rotation equals 135°.
            // Quaternion.Lerp takes the shortest way between the two poses.
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0,0,StartRotation), Quaternion.Euler(0,-22.5f * rotationMultiplier, LeftRotateAngle), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle);

        StartCoroutine(SecondTransition());
    }

    IEnumerator SecondTransition() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle), Quaternion.Euler(0, -45f * rotationMultiplier, StartRotation), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -45f * rotationMultiplier, StartRotation);

        StartCoroutine(ThirdTransition());
    }

    IEnumerator ThirdTransition() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -45f * rotationMultiplier, StartRotation), Quaternion.Euler(0, -67.5f * rotationMultiplier, RightRotateAngle), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -67.5f * rotationMultiplier, RightRotateAngle);

        StartCoroutine(FourthTransition());
    }

    IEnumerator FourthTransition() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -67.5f * rotationMultiplier, RightRotateAngle), Quaternion.Euler(0, -90f * rotationMultiplier, StartRotation), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -90f * rotationMultiplier, StartRotation);

        if (!speedAchieved) {
            // speedAchieved stops the count once the wobble has ended.
            wobbleCycles += 1;
        }

        StartCoroutine(FirstTransition());
    }
}
