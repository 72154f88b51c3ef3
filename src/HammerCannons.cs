/*
 * Spins cannonHandle about its local z axis each frame. rotateLeft turns it by +90 × speedToRotate
 * degrees per second, so 2 gives 180°/s, and rotateRight turns it the opposite way; with both set,
 * the two cancel.
 */
using UnityEngine;

public class HammerCannons : MonoBehaviour 
{
	public Transform cannonHandle;
	public bool rotateLeft;
	public bool rotateRight;
	float rotateAngleLeft;
	float rotateAngleRight;
	public float speedToRotate = 2f;
	// Use this for initialization
	void Start () {

		// The angles are set only here, so a flag switched on after Start leaves its angle at 0
		// and produces no spin.
		if (rotateLeft) 
		{
			rotateAngleLeft = 90;
		}
		if (rotateRight) 
		{
			rotateAngleRight = -90;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (rotateLeft) 
		{
			cannonHandle.transform.Rotate (0, 0, Time.deltaTime * rotateAngleLeft * speedToRotate);
		}
		if (rotateRight) 
		{
			cannonHandle.transform.Rotate (0, 0, Time.deltaTime * rotateAngleRight * speedToRotate);
		}
	}
}
