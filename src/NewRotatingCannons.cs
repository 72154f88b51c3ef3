/*
 * Turns the object back and forth about Y forever. It eases toward a half turn for 1.1 s, pauses,
 * eases back to identity, pauses and repeats, with the two coroutines starting each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewRotatingCannons : MonoBehaviour {

	

	public bool clockWiseDirection;
	public bool antiClockWiseDirection;
	private float clockRotation;
	public float rotateSpeed = 3f;
	// Use this for initialization
	void Start () {

		// If both flags are set, anti-clockwise wins; with neither, the target is 0 and nothing
		// visibly turns.
		if (clockWiseDirection) {
			clockRotation = -180f;
		}

		if (antiClockWiseDirection) {
			clockRotation = 180f;
		}

		StartCoroutine (Rotate180 ());
	}

	// Update is called once per frame
	void Update () {


		
	}

	IEnumerator Rotate180() {

		float startTime = Time.time;
		float endTime = 1.1f;
		Quaternion toRotation = Quaternion.Euler (0, clockRotation, 0);
		while(Time.time < startTime + endTime) {
			// Each frame closes rotateSpeed * deltaTime of the remaining gap, about 3 * 0.0167 ≈
			// 5% at 60 fps, so the motion eases out.
			transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, rotateSpeed * Time.deltaTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0,-clockRotation,0);

		yield return new WaitForSeconds (0.2f);
		StartCoroutine (ResetRotation ());
	}

	IEnumerator ResetRotation() {

		float startTime = Time.time;
		float endTime = 1.1f;
		Quaternion toRotation = Quaternion.Euler (0, 0, 0);
		while(Time.time < startTime + endTime) {
			transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, rotateSpeed * Time.deltaTime);
			yield return null;
		}

		yield return new WaitForSeconds (0.2f);
		transform.rotation = Quaternion.Euler(0,0,0);
		StartCoroutine (Rotate180 ());

	}
}
