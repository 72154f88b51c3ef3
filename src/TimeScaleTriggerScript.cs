/*
 * When the player enters an object tagged OppFarCollider, FarColliderFlag is set and HitBadge may
 * appear and grow. When playingLevelNum is 3 or less, Update drops Time.timeScale to 0.25 while
 * the player is grounded, brings it back to 1 once RollOn.oppRollOnFlag is set, and hides the
 * badge after a roll-on or a miss. Pausing forces timeScale to 0 first.
 */
using UnityEngine;
using System.Collections;

public class TimeScaleTriggerScript : MonoBehaviour {

	public static TimeScaleTriggerScript instance;
	public OpponentMovement oppMovScript;
	public Transform HitBadge;
	[HideInInspector]
	public bool FarColliderFlag = false;

	bool collideFlag = false;
	bool missedFlag = false;
	Vector3 toScaleHitBadge;

	bool resetTimeScaleFlag;

	/// <summary>
	/// Set to 4 in Awake; the code shown only checks that it is not 1.
	/// </summary>
	public static float timeScaleSpeed;

	void Awake()
	{
		instance = this;
		timeScaleSpeed = 4f;
	}
	
	void Start()
	{
		collideFlag = false;
		missedFlag = false;

		resetTimeScaleFlag = false;

		HitBadge.gameObject.SetActive (false);
		// Update grows the badge toward this scale.
		toScaleHitBadge = new Vector3 (0.25f, 0.8f, 1.8f);

		print ("1st Opp Missed " + PlayerPrefs.GetInt ("FirstOppMissed"));
	}
	
	void Update()
	{
		if (GlobalValues.isPaused) 
		{
			Time.timeScale = 0;
		}

		if (LevelManager.instance.playingLevelNum <= 3) 
		{
			if (FarColliderFlag && MovementController.instance.isGrounded && timeScaleSpeed != 1f && !GlobalValues.isPaused) 
			{
				print ("FarColliderFlag");
				resetTimeScaleFlag = false;
				
				// Lerp clamps t to 1, so a t of 1.5 returns 0.25 at once; this is a jump, not an
				// ease.
				Time.timeScale = Mathf.Lerp (Time.timeScale, 0.25f, 1.5f);
			}
			if (RollOn.oppRollOnFlag && GlobalValues.gameStarted) 
			{
				FarColliderFlag = false;
				resetTimeScaleFlag = true;
			}
			if (resetTimeScaleFlag && GlobalValues.gameStarted) 
			{
				// With t equal to 1, this is a direct set to 1.
				Time.timeScale = Mathf.Lerp (Time.timeScale, 1f, 1f);
			}
			if (RollOn.oppRollOnFlag && collideFlag == false)
			{
				collideFlag = true;
				// Turning off its own object stops this Update and its coroutines; collideFlag
				// keeps this from running more than once.
				this.gameObject.SetActive(false);
				if (HitBadge.gameObject != null) {
					HitBadge.gameObject.SetActive (false);
				} else {
					Debug.LogError("HitBadge GameObject is missing");
				}
			}
			if (MissedOppDashEffect.missGameOverFlag && missedFlag == false) {
				missedFlag = true;
				print ("TimeScale Missed");
				
				if (HitBadge.gameObject != null) {
					HitBadge.gameObject.SetActive (false);
				} else {
					Debug.LogError ("HitBadge GameObject is missing");
				}
			}
		}
		
		if (HitBadge.gameObject.activeSelf) {
			// Uses scaled time, so the badge grows four times slower at 0.25 timeScale and freezes
			// at 0.
			HitBadge.gameObject.transform.localScale = Vector3.Lerp (HitBadge.gameObject.transform.localScale, toScaleHitBadge, 3f * Time.deltaTime);
		}
	}

	void OnTriggerEnter(Collider hit)
	{
		// FarColliderFlag blocks repeat entries until Update clears it on roll-on.
		if(hit.gameObject.tag=="Player" && FarColliderFlag == false && this.gameObject.tag=="OppFarCollider")
		{
			FarColliderFlag = true;

			if (LevelManager.instance.playingLevelNum <= 3) 
			{
				StartCoroutine (HitBadgeEntryEffect ());
			}

			// On early levels this can start a second copy, which sets the same values as the
			// first.
			if (MissedOppDashEffect.firstOppMissFlag == 1) {
				print ("firstOppMissFlag " + MissedOppDashEffect.firstOppMissFlag);
				StartCoroutine(HitBadgeEntryEffect());
			}

			print ("FarCollider");
		}
	}


	IEnumerator ResetColliderFlag(float time)
	{
		yield return new WaitForSeconds (time);
		collideFlag = false;
	}

	IEnumerator ResetMissedFlag(float time)
	{
		yield return new WaitForSeconds (time);
		missedFlag = false;
	}

	/// <summary>
	/// Waits one frame, then shows the badge flattened to Y 0.3 so Update can grow it to 0.8.
	/// </summary>
	IEnumerator HitBadgeEntryEffect()
	{

		yield return null;

		if (HitBadge.gameObject != null) {
			HitBadge.gameObject.transform.localScale = new Vector3 (0.25f, 0.3f, 1.8f);
			HitBadge.gameObject.SetActive (true);
		} else {
			Debug.LogError ("HitBadge GameObject is missing");
		}
		toScaleHitBadge = new Vector3 (0.25f, 0.8f, 1.8f);
	}
}
