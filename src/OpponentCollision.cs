/*
 * After the player's first collision with an "Opponent"-tagged object, adds an impulse of (5, 0,
 * 5) to its Rigidbody every frame, since the flag is never cleared.
 */
using UnityEngine;

public class OpponentCollision : MonoBehaviour {

	bool oppCollidedFlag;

	// Use this for initialization
	void Start () {
		oppCollidedFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (oppCollidedFlag) {
			gameObject.transform.GetComponent<Rigidbody>().AddForce(5f, 0, 5f, ForceMode.Impulse);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (gameObject.tag == "Player") {
			if (collision.gameObject.tag == "Opponent") {
				if (!oppCollidedFlag) {
					oppCollidedFlag = true;
					print ("OpponentCollided");
				}
			}
		}
	}

}
