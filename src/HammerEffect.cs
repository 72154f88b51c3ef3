/*
 * Swings a handle back and forth forever by driving its rotation from coroutines. Start turns each
 * enabled direction flag into a fixed target angle and launches that direction's down coroutine.
 * Each down coroutine eases from identity to the target, holds, then starts its reverse, which
 * eases back, holds and restarts the down coroutine, so each chain loops with no end. Every chain
 * writes the same handle rotation, so with several flags on they overwrite one another each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HammerEffect : MonoBehaviour {

    public Transform handle;
    public bool rotateLeft;
    public bool rotateRight;
    public bool rotateForward;
    /// <summary>
    /// These stay 0 unless the matching flag is set in Start, so a chain for an unset direction
    /// eases between identity and identity and leaves the handle still.
    /// </summary>
    private float rotateAngleLeft;
    private float rotateAngleRight;
    private float rotateAngleForward;
    /// <summary>
    /// Seconds for the down swing; ReverseEndTime is the return. With the defaults one full loop
    /// lasts 1 + 1.2 hold + 0.5 + 0.5 hold = 3.2 seconds.
    /// </summary>
    public float endTime = 1;
    public float ReverseEndTime = 0.5f;

    // Start is called before the first frame update
    void Start() {
        if (rotateLeft) {
            rotateAngleLeft = 88;
        }
        if (rotateRight) {
            rotateAngleRight = -88;
        }
        if (rotateForward) {
            rotateAngleForward = -82;
        }

        if (rotateLeft) {
            StartCoroutine(HammerDownLeft());
        }
        if (rotateRight) {
            StartCoroutine(HammerDownRight());
        }
        if (rotateForward) {
            StartCoroutine(HammerDownRightForward());
        }
    }

    // Update is called once per frame
    void Update() {
        // Each press starts one more independent left loop alongside any already running; nothing
        // stops the loops, so presses keep adding them.
        if (Input.GetKeyDown(KeyCode.Space)) {
            StartCoroutine(HammerDownLeft());
        }
    }

    IEnumerator HammerDownLeft() {
        float startTime = Time.time;
        // The fraction runs from 0 toward 1 as time passes. If endTime is 0 the loop is skipped,
        // so nothing divides by zero. The snap after the loop lands the exact target because the
        // last frame stops short of 1.
        while (Time.time < startTime + endTime) {
            handle.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0, 0, rotateAngleLeft), (Time.time - startTime) / endTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(0, 0, rotateAngleLeft);

        yield return new WaitForSeconds(1.2f);

        StartCoroutine(ReverseHammerDownLeft());
    }
    IEnumerator ReverseHammerDownLeft() {
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime) {
            handle.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, rotateAngleLeft), Quaternion.Euler(0, 0, 0), (Time.time - startTime) / ReverseEndTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(0, 0, 0);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HammerDownLeft());
    }
    IEnumerator HammerDownRight() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            handle.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0, 0, rotateAngleRight), (Time.time - startTime) / endTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(0, 0, rotateAngleRight);

        yield return new WaitForSeconds(1.2f);

        StartCoroutine(ReverseHammerDownRight());
    }
    IEnumerator ReverseHammerDownRight() {
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime) {
            handle.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, rotateAngleRight), Quaternion.Euler(0, 0, 0), (Time.time - startTime) / ReverseEndTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(0, 0, 0);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HammerDownRight());
    }
    IEnumerator HammerDownRightForward() {
        float startTime = Time.time;
        while (Time.time < startTime + endTime) {
            handle.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(rotateAngleForward, 0, 0), (Time.time - startTime) / endTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(rotateAngleForward, 0, 0);

        yield return new WaitForSeconds(1.2f);

        StartCoroutine(ReverseHammerDownRightForward());
    }
    IEnumerator ReverseHammerDownRightForward() {
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime) {
            handle.transform.rotation = Quaternion.Lerp(Quaternion.Euler(rotateAngleForward, 0, 0), Quaternion.Euler(0, 0, 0), (Time.time - startTime) / ReverseEndTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(0, 0, 0);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HammerDownRightForward());
    }
}
