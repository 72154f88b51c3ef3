/*
 * Turns the two front tyre objects to a yaw of plus or minus tiltAmount, based on the player's x
 * velocity, while MovementController reports the player as grounded. Inside a ±0.5 dead zone it
 * eases the tyres back to zero. When the player is not grounded, it stops iTween on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarBodyMovement : MonoBehaviour
{

	public Rigidbody player;
	private Vector3 right;
	private Vector3 left;
	private Vector3 stablePoint;
	private Vector3 tyreRight;
	private Vector3 tyreLeft;
	private Vector3 tyreStablePoint;
	public GameObject FLTyre;
	public GameObject FRTyre;

	public float tiltAmount = 20f;
	// Use this for initialization
	void Start ()
	{
		right = new Vector3 (-tiltAmount, -90f, 0f);// we need to instantiate vectors only once here
		left = new Vector3 (tiltAmount, -90f, 0f);
		tyreRight = new Vector3 (0f, -tiltAmount, 0f);
		tyreLeft = new Vector3 (0f, tiltAmount, 0f);
		stablePoint = new Vector3 (0f, -90f, 0f);
		tyreStablePoint = new Vector3 (0f, 0f, 0f);
	}

	// Update is called once per frame
	void Update ()
	{
		if (MovementController.instance.isGrounded == true && player != null) {
			// Positive x velocity above 0.5 turns both tyres to +tiltAmount (tyreLeft), and below
			// -0.5 to -tiltAmount.
			if (player.velocity.x > 0.5f) {
				goLeft ();
			} else if (player.velocity.x < -0.5f) {
				goRight ();
			} else {
				// Starts once per frame while inside the dead zone. Each run waits a frame, then
				// checks grounded again before easing the tyres to zero over 1 s.
				StartCoroutine (stabelize ());
			}
		} else {
			iTween.Stop (gameObject);
		}
	}

	void goLeft ()
	{
		iTween.RotateTo (FLTyre, tyreLeft, 0.5f);
		iTween.RotateTo (FRTyre, tyreLeft, 0.5f);
	}

	void goRight ()
	{
		iTween.RotateTo (FLTyre, tyreRight, 0.5f);
		iTween.RotateTo (FRTyre, tyreRight, 0.5f);

	}

	IEnumerator stabelize ()
	{
		yield return new WaitForSeconds (0f);
		if (MovementController.instance.isGrounded == true) {
			iTween.RotateTo (FLTyre, tyreStablePoint, 1f);
			iTween.RotateTo (FRTyre, tyreStablePoint, 1f);
		}
	}
}
