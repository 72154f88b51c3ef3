/*
 * Runs a widening wobble that turns into a fall. A four-step 0.1 s rotation chain loops through
 * PlayerFlickeringCoroutine, and each cycle after the first widens the Z tilts by 1 degree. At ±25
 * it freezes the pose, stops the wobble and starts a second chain that tips and shakes the parent
 * transform into a resting tilt. Each coroutine starts the next, which is the only link between
 * the steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LattuPlayerDeathEffect : MonoBehaviour
{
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
        // Starting at ±12, the tilts reach 24 on cycle 13 and hit the limit on cycle 14. The fall
        // therefore begins after 13 cycles of 0.4 s, about 5.2 s.
        LeftRotateAngle = -12;
        RightRotateAngle = 12;
        StartCoroutine(PlayerFlickeringCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The death chain moves transform.parent, not this transform, so the child's pose set before
    /// it is carried along as the parent tips. The parent goes to (30,0,30), then (30,0,0), then
    /// (30,0,−30), and rests at (25,0,−15), 0.1 s each.
    /// </summary>
    IEnumerator PlayerDeathEffectCoroutine() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(30, 0, 30), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(30, 0, 30);

        StartCoroutine(PDSecondTransition());
    }

    IEnumerator PDSecondTransition() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            // Adds a fixed step every frame rather than per second, so the total shift depends on
            // frame rate: about 6 steps, or 1.8 by 3 units, at 60 fps. PDThirdTransition subtracts
            // the same step, so the parent ends where it began only when both stages run the same
            // number of frames.
            transform.parent.position += new Vector3(0.3f, 0, 0.5f);
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(30, 0, 30), Quaternion.Euler(30, 0, 0), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(30, 0, 0);

        StartCoroutine(PDThirdTransition());
    }

    IEnumerator PDThirdTransition() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            transform.parent.position += new Vector3(-0.3f, 0, -0.5f);
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(30, 0, 0), Quaternion.Euler(30, 0, -30), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(30, 0, -30);

        StartCoroutine(PDFourthTransition());
    }

    IEnumerator PDFourthTransition() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(30, 0, -30), Quaternion.Euler(25, 0, -15), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(25, 0, -15);
    }

    IEnumerator PlayerFlickeringCoroutine() {

        if (wobbleCycles > 0) {
            LeftRotateAngle -= 1;
            RightRotateAngle += 1;
        }

        // Uses <= and >= so the chain ends as soon as a tilt reaches 25; the tilts are then pinned
        // at exactly ±25.
        if (LeftRotateAngle <= -25 || RightRotateAngle >= 25) {
            LeftRotateAngle = -25;
            RightRotateAngle = 25;
            gameObject.transform.rotation = Quaternion.Euler(-30, 70, 0);
            // StopAllCoroutines halts the wobble chain before the death chain starts; this
            // coroutine ends here, so no wobble step overwrites the fall pose.
            StopAllCoroutines();
            speedAchieved = true;

            // Started after StopAllCoroutines, so it is not cancelled; yield break then ends this
            // coroutine without starting SecondTransition.
            StartCoroutine(PlayerDeathEffectCoroutine());
            gameObject.transform.rotation = Quaternion.Euler(-30, 70, 0);
            yield break;
        }

        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            // Each step starts from a fixed pose rather than the current one, so yaw is set, not
            // accumulated. The targets are −2025°, −4050°, −6075° and −8100°, which are 135°,
            // 270°, 45° and 180°.
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, StartRotation), Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle), (Time.time - startTime) / endTime);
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
            // The cycle count only feeds the widening in PlayerFlickeringCoroutine.
            wobbleCycles += 1;
        }

        StartCoroutine(PlayerFlickeringCoroutine());
    }
}
