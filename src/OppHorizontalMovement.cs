/*
 * A trigger volume on an opponent; its tag selects whether the player's entry turns on the
 * opponent's far or near behaviour. Each flag lets its case fire only once per component, and the
 * far case also clears TriggerScript's resetTimeScaleFlag.
 */
using UnityEngine;
public class OppHorizontalMovement : MonoBehaviour {

	public static OppHorizontalMovement instance;
	public OpponentMovement oppMovScript;
	[HideInInspector]
	public bool FarColliderFlag;
	bool NearColliderFlag;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == "Player" && !FarColliderFlag && gameObject.tag == "OppFarCollider") {
			FarColliderFlag = true;
			oppMovScript.isFarColliderEnabled = true;
			TriggerScript.instance.resetTimeScaleFlag = false;
		}

		if (hit.gameObject.tag == "Player" && !NearColliderFlag && gameObject.tag == "OppNearCollider") {
			NearColliderFlag = true;
			oppMovScript.isNearColliderEnabled = true;
		}
	}
}
