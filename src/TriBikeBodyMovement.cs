/*
 * While the player is grounded, turns the front tyre and handle by iTween to plus or minus
 * tiltAmount degrees of yaw according to the sign of the player's X velocity, with a ±0.5 dead
 * zone. Inside the dead zone it eases the body to -90 yaw and those parts to zero. Off the ground
 * it stops tweens on this object.
 */
using UnityEngine;
using System.Collections;

public class TriBikeBodyMovement : MonoBehaviour {

	public Rigidbody player;
	public GameObject frontTyre;
	public GameObject frontHandle;
	public float tiltAmount = 20;

	private Vector3 handle;
	private Vector3 frontWheel;
	private Vector3 stablePoint;
	private Vector3 handleStablePoint;

	// Use this for initialization
	void Start () 
	{
		// The Y component is yaw in degrees, read once in Start, so later changes to tiltAmount
		// have no effect.
		handle =  new Vector3 (0, tiltAmount, 0);
		frontWheel = new Vector3 (0, tiltAmount, 0);

		stablePoint = new Vector3 (0, -90, 0);
		handleStablePoint = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (MovementController.instance.isGrounded && player != null) 
		{
			// Positive X velocity calls goLeft, which rotates to +tiltAmount.
			if (player.velocity.x >  0.5f) 
			{
				goLeft();
			}
			else if (player.velocity.x < -0.5f)
			{
				goRight();
			}
			else 
			{
				// A new coroutine starts on every frame spent inside the dead zone; each one
				// checks isGrounded again after its wait.
				StartCoroutine(stabelize());
			}
		} 
		else 
		{
			// Stops the iTween tweens running on this object.
			iTween.Stop(gameObject);
		}
	}

	void goLeft()
	{
		iTween.RotateTo (frontTyre, frontWheel, 0.5f);
		iTween.RotateTo (frontHandle, handle, 0.5f);
	}

	void goRight()
	{
		iTween.RotateTo (frontTyre, -frontWheel, 0.5f);
		iTween.RotateTo (frontHandle, -handle, 0.5f);
	}

	IEnumerator stabelize()
	{
		yield return new WaitForSeconds (0);
		if (MovementController.instance.isGrounded) 
		{
			iTween.RotateTo (gameObject, stablePoint, 1.0f);
			iTween.RotateTo (frontTyre, handleStablePoint, 1.0f);
			iTween.RotateTo (frontHandle, handleStablePoint, 1.0f);
		}
	}
}
