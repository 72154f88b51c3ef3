/*
 * After 0.075 s, each child mesh is shown and tweened out from this object's position. Player
 * contact hides the children, spawns an explosion and destroys this object after 1 s.
 */
using UnityEngine;
using System.Collections;

public class minesScript : MonoBehaviour {

	public GameObject explosion;

	// Use this for initialization
	IEnumerator Start () {
	for (int i = 0; i < transform.childCount; i++) {

		}

		yield return new WaitForSeconds (0.075f);

		for (int i = 0; i < transform.childCount; i++) {

			transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
			// Delays are staggered by index, so child 3 starts 0.255 s after child 0.
			iTween.MoveFrom(transform.GetChild(i).gameObject, iTween.Hash("position",this.transform.position,"time",0.15f,"delay", i * 0.085f)); 

		}
			
	
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.CompareTag ("Player")) {
			

			print ("Explode");

			for (int i = 0; i < this.transform.childCount; i++) {

				transform.GetChild (i).gameObject.SetActive (false);

			}

			GameObject newExplosion = Instantiate (explosion, this.transform.position,Quaternion.identity);
			newExplosion.transform.parent = this.transform;

			Destroy (this.gameObject, 1f);
		
		}
	}
}
