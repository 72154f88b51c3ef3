/*
 * Swings a hammer about its Z axis forever through chained coroutines, each stage starting the
 * next when it ends. rotateLeft swings between -40 and 40 degrees, and rotateRight does the same
 * mirrored by a 180 degree Y turn. pingPong, used only when neither flag is set, swings to 40,
 * back, out to -125 and back. Stage times are fixed except in ping-pong mode, where timeSpeed sets
 * the pauses and the return swings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewHammerEffect : MonoBehaviour {

	

	[Header("One Direction Per GameObject.")]
	public bool rotateLeft;
	public bool rotateRight;

	[Header("Check PingPong sets Repeated motion")]
	public bool pingPong;

	private float rotateAngleLeft;
	private float rotateAngleRight;
	private float pingRotateAngleRight;
	public float timeSpeed = 0.3f;

	// Use this for initialization
	void Start () {

		if (rotateLeft) {
			rotateAngleLeft = 40f;
			transform.rotation = Quaternion.Euler (0, 0, -40f);
		}

		if (rotateRight) {
			rotateAngleRight = 40f;
			transform.rotation = Quaternion.Euler (0, 180f, -40f);
		}

		if (rotateLeft) {
			StartCoroutine (HammerDownLeft ());
		}

		if (rotateRight) {
			StartCoroutine (HammerDownRight ());
		}

		if (pingPong) {
			// Ping-pong is skipped when either direction flag is set, so it never shares the
			// rotation with another loop.
			if (!rotateLeft && !rotateRight) {
				rotateAngleLeft = 40f;
				transform.rotation = Quaternion.Euler (0, 0, -40f);
				pingRotateAngleRight = -125f;
				StartCoroutine (PingHammerDownLeft ());
			}
		}

	}



	// Update is called once per frame
	void Update () {


	}

	//========================= Rotate Left on local Z axis ============================
	IEnumerator HammerDownLeft() {

		float startTime = Time.time;
		float endTime = 0.5f;
		while(Time.time < startTime + endTime) {
			// This lerps from the current rotation rather than a fixed start, so the motion
			// front-loads; at 0.25 s into the 0.5 s swing, t is 0.5 of the remaining gap. Lerp
			// clamps t at 1, and the line after the loop snaps to the exact end pose.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 0, rotateAngleLeft), (Time.time - startTime) / endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 0f, rotateAngleLeft);

		yield return new WaitForSeconds(1.2f);
		// A fresh coroutine starts each stage, so the full cycle is 0.5 s down, 1.2 s hold, 1 s
		// back and 0.3 s pause.
		StartCoroutine (ReverseHammerDownLeft (1f));

	}

	IEnumerator ReverseHammerDownLeft(float ReverseEndTime) {

		float startTime = Time.time;
		while(Time.time < startTime + ReverseEndTime) {
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0f, 0, rotateAngleLeft), Quaternion.Euler(0f, 0, -40f), (Time.time - startTime) / ReverseEndTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 0f, -40f);

		yield return new WaitForSeconds(0.3f);
		StartCoroutine (HammerDownLeft ());

	}

	//========================= Rotate right ===========================================
	IEnumerator HammerDownRight() {

		float startTime = Time.time;
		float endTime = 0.35f;
		while(Time.time < startTime + endTime) {
			// This starts from a fixed Y of -180, which is the same orientation as Y 180, so the
			// swing always covers raised pose to Z +40 in 0.35 s.
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -180, -40f), Quaternion.Euler(0f, 180, rotateAngleRight), (Time.time - startTime) / endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 180, rotateAngleRight);

		yield return new WaitForSeconds(1.2f);
		StartCoroutine (ReverseHammerDownRight (1f));

	}

	IEnumerator ReverseHammerDownRight(float ReverseEndTime) {

		float startTime = Time.time;
		while(Time.time < startTime + ReverseEndTime) {
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0f, 180f, rotateAngleRight), Quaternion.Euler(0, -180, -40f), (Time.time - startTime) / ReverseEndTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, -180f, -40f);

		yield return new WaitForSeconds(0.3f);
		StartCoroutine (HammerDownRight ());

	}

	//========================= Ping Pong ==================================
	IEnumerator PingHammerDownLeft() {

		float startTime = Time.time;
		float endTime = 0.5f;
		while(Time.time < startTime + endTime) {
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 0, rotateAngleLeft), (Time.time - startTime) / endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 0f, rotateAngleLeft);

		yield return new WaitForSeconds(timeSpeed);
		// timeSpeed is both the hold after a swing and the length of the return swing; with 0.3
		// one full cycle takes 0.5 + 0.3 + 0.3 + 0.35 + 0.3 + 0.3 = 2.05 s.
		StartCoroutine (PingReverseHammerDownLeft (timeSpeed));

	}

	IEnumerator PingReverseHammerDownLeft(float ReverseEndTime) {

		float startTime = Time.time;
		while(Time.time < startTime + ReverseEndTime) {
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0f, rotateAngleLeft), Quaternion.Euler(0, 0f, -40f), (Time.time - startTime) / ReverseEndTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 0f, -40f);

		// There is no pause here, so the return to -40 flows straight into the swing toward -125.
		StartCoroutine (PingHammerDownRight ());

	}

	IEnumerator PingHammerDownRight() {

		float startTime = Time.time;
		float endTime = 0.35f;
		while(Time.time < startTime + endTime) {
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0f, -40f), Quaternion.Euler(0f, 0, pingRotateAngleRight), (Time.time - startTime) / endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 0f, pingRotateAngleRight);

		yield return new WaitForSeconds(timeSpeed);
		StartCoroutine (PingReverseHammerDownRight (timeSpeed));

	}

	IEnumerator PingReverseHammerDownRight(float ReverseEndTime) {

		float startTime = Time.time;

		while(Time.time < startTime + ReverseEndTime) {
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0f, 0, pingRotateAngleRight), Quaternion.Euler(0f, 0, -40f), (Time.time - startTime) / ReverseEndTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, 0f, -40f);

		StartCoroutine (PingHammerDownLeft ());

	}
}
