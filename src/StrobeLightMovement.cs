/*
 * Rocks the object around its Z axis. A coroutine switches the target angle between positive and
 * negative ranges on timed waits, and LateUpdate eases the rotation toward it.
 */
using UnityEngine;
using System.Collections;

public class StrobeLightMovement : MonoBehaviour {

	private float zAngle;

	// Use this for initialization
	void Start () 
	{
		zAngle = -8f;
		StartCoroutine (changeAngle ());
	}
	
	void Update () {
	
	}

	void LateUpdate()
	{
		// With a factor of 0.15 × deltaTime, about 0.0025 at 60 fps, the light moves only part of
		// the way before the target changes.
		transform.rotation = Quaternion.Slerp(this.transform.rotation, 
			Quaternion.Euler (this.transform.eulerAngles.x, 
				this.transform.eulerAngles.y, 
				this.zAngle),
			.15f * Time.deltaTime);
	}

	IEnumerator changeAngle()
	{
		yield return new WaitForSeconds (1.5f);
		// The int overload of Random.Range excludes its maximum, so this picks a whole number from
		// 7 to 10.
		this.zAngle = Random.Range (7,11);

		yield return new WaitForSeconds (Random.Range (1.0f,1.5f));
		this.zAngle = Random.Range (-8f,-6.5f);

		yield return new WaitForSeconds (Random.Range (0.75f,1.25f));
		this.zAngle = Random.Range (7,11);

		yield return new WaitForSeconds (1f);
		this.zAngle = Random.Range (-8f,-6.5f);

		yield return new WaitForSeconds (Random.Range (1.0f,1.5f));
		this.zAngle = Random.Range (7,11);

		yield return new WaitForSeconds (Random.Range (0.75f,1.25f));
		this.zAngle = Random.Range (-8f,-6.5f);

		yield return new WaitForSeconds (1.5f);
		// One cycle waits between 7.5 and 9.5 seconds in total, then starts a new copy of itself
		// rather than looping.
		StartCoroutine (changeAngle ());
	}
}
