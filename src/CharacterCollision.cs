/*
 * Sets both this class's static hit flag and LattuCollision.isLattuHit whenever this trigger
 * enters or stays inside a collider tagged "dead" or "ground"; only Start clears isCharacterHit.
 */
using UnityEngine;

public class CharacterCollision : MonoBehaviour {

	public static bool isCharacterHit;
	// Use this for initialization
	void Start () {
		isCharacterHit = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

   void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "dead" || other.gameObject.tag == "ground")
        {
			isCharacterHit = true;
			LattuCollision.isLattuHit = true;
			Debug.Log("Collided with : " + other.name);
        }
    }

	/// <summary>
	/// Also handles staying inside, so the flags are set again on every physics step while the
	/// overlap lasts.
	/// </summary>
	void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "dead" || other.gameObject.tag == "ground")
        {
			isCharacterHit = true;
			LattuCollision.isLattuHit = true;
		}
    }
}
