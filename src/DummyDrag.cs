/*
 * Gives its Rigidbody a single forward impulse of 2500 along world z the first time it touches an
 * object tagged "ground". The hit flag makes every later ground contact do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DummyDrag : MonoBehaviour {

	private Rigidbody dummyRig;
	private bool hit; 
	// Use this for initialization
	void Start () {
		dummyRig = GetComponent<Rigidbody> ();
		hit = false;

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "ground")
		{
			StartCoroutine (dragOn ());

			}
	}

	IEnumerator dragOn(){

		if (hit) {
			
		} else {
			hit = true;
			GetComponent<Rigidbody> ().AddForce (Vector3.forward*2500, ForceMode.Impulse);
			yield return null;
		}
	}
}
