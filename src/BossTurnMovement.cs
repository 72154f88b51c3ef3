/*
 * Slides and tilts the boss sideways when the player hits a turn trigger. TurnIfTriggered raises
 * isTurnColliderFlag and OffTimeFlag, and Update consumes each flag once. The first starts a
 * delayed slide toward the side chosen by GoLeft or GoRight. The second starts a timer that
 * switches BossMovement.isStartMovement off after 1.5 s. After the slide, ResetBossRotation
 * untilts bossChildObj and restores the speed multiplier that TurnIfTriggered saved.
 */
using UnityEngine;
using System.Collections;

public class BossTurnMovement : MonoBehaviour {

	public static BossTurnMovement instance;

	public Transform bossGameObject;
	public Transform bossChildObj;
	public bool GoLeft;
	public bool GoRight;
	[HideInInspector]
	public bool OffTimeFlag;
	[HideInInspector]
	public bool isStartMovement;
	[HideInInspector]
	public float currSpeed;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public float moveSpeed = 1.2f;

	[Header("PositionTransition :  - for Left + for Right")]
	public float bossMoveToPos = 2f;

	[Space]
	[Header("Rotation")]
	public float bossMoveToRot = -25f;
	public float EndTimeXPos = 1f;
	private float restrictedX = 8.5f;
	private float minVelocity;
	private float responseVelocityMax;
	private float actualCurrSpeed;
	private bool turnMovementFlag;

	void Awake () 
	{
		instance = this;

	}

	// Use this for initialization
	void Start () 
	{
		currSpeed = 0f;
		speed = 0f;

		isStartMovement = false;

		minVelocity = 0.1f;
		responseVelocityMax = 0.5625f;

		// speed is fixed here from moveSpeed, so with the default 1.2 it is 0.5625 × 1.2 = 0.675.
		speed = responseVelocityMax * moveSpeed;

		// With the default of -25, a left turn tilts by +25 degrees on z and a right turn keeps
		// -25.
		if (GoLeft) {
			bossMoveToRot = -bossMoveToRot;
		}

		if (GoRight) {
			bossMoveToRot = bossMoveToRot;
		}

		turnMovementFlag = false;

		OffTimeFlag = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		actualCurrSpeed = minVelocity + speed;

		// This is the frame-rate-scaled step used by the slide coroutines. With the defaults and a
		// 16 ms frame, (0.1 + 0.675) × 0.016 × 100 / 1.66 ≈ 0.75.
		currSpeed = (actualCurrSpeed * Time.deltaTime * 100) / 1.66f; 

		if (OffTimeFlag) {
			OffTimeFlag = false;
			StartCoroutine (OffBossMovement (1.5f));

		}
			
		if (TurnIfTriggered.instance.isTurnColliderFlag) {
			TurnIfTriggered.instance.isTurnColliderFlag = false;
			// If both or neither of GoLeft and GoRight are set, the flag is still consumed but no
			// slide starts.
			if (GoLeft && !GoRight) {
				StartCoroutine (BossMoveLeftHorizontalEffect (0.15f));
			}

			if (GoRight && !GoLeft) {
				StartCoroutine (BossMoveRightHorizontalEffect (0.15f));
			}
		}
	}

	IEnumerator BossMoveLeftHorizontalEffect(float delayTime){
		// startTime is taken before the delay, so the 0.15 s wait eats into the EndTimeXPos
		// window. With EndTimeXPos at 1, the loop runs about 0.85 s and the blend factor starts
		// near 0.15.
		float startTime = Time.time;

		yield return new WaitForSeconds (delayTime);

		Vector3 oldPos = bossGameObject.gameObject.transform.position;
		float newXPos = oldPos.x - bossMoveToPos;

		while (Time.time < startTime + EndTimeXPos) 
		{
			// The target is rebuilt from the current position each frame, so each frame moves a
			// growing fraction of currSpeed/1.2 left and currSpeed/10 forward. Lerp clamps that
			// fraction at 1.
			Vector3 toPos = new Vector3(bossGameObject.transform.position.x - (currSpeed/1.2f), bossGameObject.transform.position.y,bossGameObject.transform.position.z + (currSpeed/10));
			bossGameObject.gameObject.transform.position = Vector3.Lerp (bossGameObject.gameObject.transform.position, toPos, (Time.time - startTime) / EndTimeXPos);

			bossChildObj.localRotation = Quaternion.Lerp (Quaternion.Euler (0, 0, 0), Quaternion.Euler (0, 0, bossMoveToRot), (Time.time - startTime) / EndTimeXPos);

			yield return null;
		} 
			
		if (Time.time > (startTime + EndTimeXPos) / 2) {

			StartCoroutine (ResetBossRotation ());

		}

	}

	IEnumerator BossMoveRightHorizontalEffect(float delayTime){
		float startTime = Time.time;

		yield return new WaitForSeconds (delayTime);

		Vector3 oldPos = bossGameObject.gameObject.transform.position;
		float newXPos = oldPos.x + bossMoveToPos;

		while (Time.time < startTime + EndTimeXPos) 
		{
			Vector3 toPos = new Vector3(bossGameObject.transform.position.x + (currSpeed/1.2f), bossGameObject.transform.position.y,bossGameObject.transform.position.z + (currSpeed/10));
			// Dividing by EndTimeXPos/2 makes the factor reach 1 halfway through the window. So
			// the right slide and tilt reach full strength twice as fast as the left ones.
			bossGameObject.gameObject.transform.position = Vector3.Lerp (bossGameObject.gameObject.transform.position, toPos, (Time.time - startTime) / (EndTimeXPos/2));

			bossChildObj.localRotation = Quaternion.Lerp (Quaternion.Euler (0, 0, 0), Quaternion.Euler (0, 0, bossMoveToRot), (Time.time - startTime) / (EndTimeXPos/2));


			yield return null;
		}
			
		if (Time.time > (startTime + EndTimeXPos) / 2) {

			StartCoroutine (ResetBossRotation ());

		}

	}

	IEnumerator ResetBossRotation(){
		
		float startTime = Time.time;

		while (Time.time < startTime + (EndTimeXPos/4)) 
		{
			bossChildObj.localRotation = Quaternion.Lerp (Quaternion.Euler (0, 0, bossMoveToRot), Quaternion.Euler (0, 0, 0), (Time.time - startTime) / (EndTimeXPos/4));

			yield return null;
		}

		bossChildObj.localRotation = Quaternion.Euler (0, 0, 0);

		BossMovement.instance.speedMultiplier = TurnIfTriggered.instance.oldSpeedMultiplier;
	}

	IEnumerator OffBossMovement(float timeToOff)
	{
		yield return new WaitForSeconds (timeToOff);
		BossMovement.instance.isStartMovement = false;
		print ("Off1");
	}
}
