/*
 * Starts a boss turn the first time the player enters this trigger, provided this object is tagged
 * "BossTurnCollider". It sets the flags that BossTurnMovement consumes and swaps in turnSpeed as
 * BossMovement's speed multiplier.
 */
using UnityEngine;

public class TurnIfTriggered : MonoBehaviour {

	public static TurnIfTriggered instance;

	public float turnSpeed = 0.5f;
	private bool turnMovementFlag;
	[HideInInspector]
	public bool isTurnColliderFlag;
	[HideInInspector]
	public float oldSpeedMultiplier;

	void Awake () {
		instance = this;

	}

	// Use this for initialization
	void Start () {
		turnMovementFlag = false;
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider hit){
		if(hit.gameObject.tag == "Player" && turnMovementFlag == false && this.gameObject.tag == "BossTurnCollider")
		{
			
			turnMovementFlag = true;
			// Saved so BossTurnMovement can restore the multiplier after the turn.
			oldSpeedMultiplier = BossMovement.instance.speedMultiplier;
			BossMovement.instance.speedMultiplier = turnSpeed;
			BossMovement.instance.isStartMovement = true;
			isTurnColliderFlag = true;
			BossTurnMovement.instance.OffTimeFlag = true;
			print ("turnMovementFlag");

		}



	}
}
