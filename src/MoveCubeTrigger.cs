/*
 * Acts as a trigger that reacts when a "Player"-tagged collider enters. What it does to
 * droppingCube depends on this object's tag. Hurdles move the cube with iTween. Cannon and hammer
 * tags enable a component on it. MovingCylinders either slide it to xRange or swing it endlessly
 * between xRangeLeft and xRangeRight. RollingGuage slides it to xRange. The triggered flag is
 * shared by the Hurdles path and the swinging-cylinder path.
 */
using UnityEngine;
using System.Collections;

public class MoveCubeTrigger : MonoBehaviour {

	public Transform droppingCube;

	public float heightToDropFrom = 5f;
	/// <summary>
	/// -999 marks an axis that keeps the cube's current world coordinate.
	/// </summary>
	public float xRange = -999f;
	public float yRange = -999f;
	public float zRange = -999f;
	public float fallingTime = 1f;
	
	private Vector3 oldPosition;
	private bool didMoved;
	public bool newArrangement;
	
	public iTween.EaseType effectType;
	public bool usePingPong;
	public bool cylinderMotion;

	
	[Header ("For Motion Cylinders")]
	public float cylinderEndTime = 0.5f;
	public float motionSpeed = 2.0f;
	public float xRangeLeft = 8.5f;
	public float xRangeRight = -8.5f;

	[Header("For Motion Cannons")]
	public bool cannonMotion;

	bool triggered;
	// Use this for initialization
	void Start () {
	
		
		// Saved so that resetOnCrash can put the cube back.
		oldPosition = droppingCube.localPosition;
		
		triggered = false;
	}
	
	void OnTriggerEnter (Collider other) {
	
		if (other.tag == "Player" && this.gameObject.tag == "Hurdles") {
			// Hurdles fire once, then re-arm 3 s later through resetFlag.
			if (triggered)
				return;
			
			triggered = true;
			float xposition = droppingCube.position.x;
			float yposition = droppingCube.position.y;
			float zposition = droppingCube.position.z;


			if (xRange != -999)
				xposition = xRange;
			if (yRange != -999)
				yposition = yRange;
			if (zRange != -999)
				zposition = zRange;
			
			// newArrangement moves only local y to yRange and ignores xRange and zRange; with
			// usePingPong it loops back and forth. Otherwise the move is in world space. For
			// example, with xRange -999, yRange 0 and the cube at (2, 5, 30), it moves to (2, 0,
			// 30) over fallingTime.
			if (newArrangement)
			{
				if(usePingPong == true){
					iTween.MoveTo(droppingCube.gameObject,iTween.Hash("position",new Vector3(droppingCube.localPosition.x,yRange,droppingCube.localPosition.z),"easeType",effectType,"time",fallingTime,"isLocal",true,"loopType",iTween.LoopType.pingPong));
				}
				else{
					iTween.MoveTo(droppingCube.gameObject,iTween.Hash("position",new Vector3(droppingCube.localPosition.x,yRange,droppingCube.localPosition.z),"easeType",effectType,"time",fallingTime,"isLocal",true));
				}
			}
			else
			iTween.MoveTo(droppingCube.gameObject,iTween.Hash("x",xposition,"y",yposition,"z",zposition,"time",fallingTime));
			
			didMoved = true;
			
			StartCoroutine(resetFlag());
		}
		
		if(other.tag == "Player" && this.gameObject.tag == "RotatingCannons" && cannonMotion == false) {
			droppingCube.gameObject.transform.GetComponent<RotatingCannons>().enabled = true;
		}

		if(other.tag == "Player" && this.gameObject.tag == "CustomizedRotatingCannons" && cannonMotion == true) {
			droppingCube.gameObject.GetComponent<RotatingCannonsCoroutine>().enabled = true;
		}
		
		// This path has no triggered check, so each player entry restarts the slide to xRange.
		if(other.tag == "Player" && this.gameObject.tag == "MovingCylinders" && cylinderMotion == false) {
			
			StartCoroutine(MovingCylinderCoroutine());
		
		}
		
		
		// triggered is not reset on this path, so the endless swing starts at most once.
		if(other.tag == "Player" && this.gameObject.tag == "MovingCylinders" && cylinderMotion == true && !triggered) {
			triggered = true;
			StartCoroutine(MovingLeftCylinderCoroutine());
		}

		if(other.tag == "Player" && this.gameObject.tag == "RollingGuage") {
			
			StartCoroutine(MovingRollingGuageCoroutine());
			
		}

		if(other.tag == "Player" && this.gameObject.tag == "180RC") {
			droppingCube.gameObject.transform.GetComponent<HammerCannons>().enabled = true;
		}

		if(other.tag == "Player" && this.gameObject.tag == "HammerCannons") {
			droppingCube.gameObject.transform.GetComponent<HammerEffect>().enabled = true;
		}
	}
	
	/// <summary>
	/// Lerps from the current position with t = elapsed / cylinderEndTime, so the motion eases in.
	/// With cylinderEndTime 0.5, t is 0.5 after 0.25 s; the last line sets the exact target.
	/// </summary>
	IEnumerator MovingRollingGuageCoroutine()
	{
		float startTime = Time.time;
		
		Vector3 toPos = new Vector3(xRange,droppingCube.gameObject.transform.position.y,droppingCube.gameObject.transform.position.z);
		
		
		while(Time.time < startTime + cylinderEndTime)
		{
			droppingCube.gameObject.transform.position = Vector3.Lerp(droppingCube.gameObject.transform.position,toPos,(Time.time - startTime)/cylinderEndTime);
			yield return null;
		}
		
		droppingCube.gameObject.transform.position = toPos;
	}
	
	/// <summary>
	/// Same motion as MovingRollingGuageCoroutine: an eased slide to x = xRange, then a final set
	/// to the target.
	/// </summary>
	IEnumerator MovingCylinderCoroutine()
	{
		float startTime = Time.time;
		
		Vector3 toPos = new Vector3(xRange,droppingCube.gameObject.transform.position.y,droppingCube.gameObject.transform.position.z);
		
		
		while(Time.time < startTime + cylinderEndTime)
		{
			droppingCube.gameObject.transform.position = Vector3.Lerp(droppingCube.gameObject.transform.position,toPos,(Time.time - startTime)/cylinderEndTime);
			yield return null;
		}
		
		droppingCube.gameObject.transform.position = toPos;
	}
	
	/// <summary>
	/// Each step closes deltaTime × motionSpeed of the gap. With motionSpeed 2 at 60 fps that is
	/// about 3%, so 0.5 s covers roughly two thirds and the final assignment closes the rest. It
	/// then hands off to the right-hand coroutine, which calls back here.
	/// </summary>
	IEnumerator MovingLeftCylinderCoroutine()
	{
		
		float startTime = Time.time;
		
		Vector3 toPos = new Vector3(xRangeLeft,droppingCube.gameObject.transform.position.y,droppingCube.gameObject.transform.position.z);
		
		
		while(Time.time < startTime + cylinderEndTime)
		{
			droppingCube.gameObject.transform.position = Vector3.Lerp(droppingCube.gameObject.transform.position,toPos,Time.deltaTime * motionSpeed);
			yield return new WaitForSeconds (.01f);
		}
		
		droppingCube.gameObject.transform.position = toPos;
		
		StartCoroutine(MovingRightCylinderCoroutine());
	}
	
	IEnumerator MovingRightCylinderCoroutine()
	{
		
		float startTime = Time.time;
		
		Vector3 toPos = new Vector3(xRangeRight,droppingCube.gameObject.transform.position.y,droppingCube.gameObject.transform.position.z);
		
		
		while(Time.time < startTime + cylinderEndTime)
		{
			droppingCube.gameObject.transform.position = Vector3.Lerp(droppingCube.gameObject.transform.position,toPos,Time.deltaTime * motionSpeed);
			yield return new WaitForSeconds (.01f);
		}
		
		droppingCube.gameObject.transform.position = toPos;
		
		StartCoroutine(MovingLeftCylinderCoroutine());
	}

	/// <summary>
	/// Requires RotatingCannonsCoroutine.instance to exist for this tag; the component is enabled
	/// on any frame its camTransitionTrigger is true.
	/// </summary>
	void Update () {
		if (this.gameObject.tag == "CustomizedRotatingCannons" && RotatingCannonsCoroutine.instance.camTransitionTrigger == true) {
			droppingCube.gameObject.transform.GetComponent<RotatingCannonsCoroutine>().enabled = true;
		}
	}
	
	
	/// <summary>
	/// Stops any iTween on the cube and restores the local position stored in Start.
	/// </summary>
	void resetOnCrash()
	{
		iTween.Stop(droppingCube.gameObject);
		droppingCube.localPosition = oldPosition;
		
		didMoved = false;
	}
	
	IEnumerator resetFlag()
	{
		// Re-arms the Hurdles trigger after 3 s.
		yield return new WaitForSeconds(3f);
		triggered = false;
	}
}
