/*
 * Shows the dust particle object when something tagged "Player" enters this trigger and hides it
 * two seconds later; a null dustParticle just skips the show and hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckParticle : MonoBehaviour {

	public GameObject dustParticle;
	// Use this for initialization
	void Start () {
		
		if(dustParticle != null){
			dustParticle.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider hit){
		if(hit.gameObject.tag=="Player"){
			if(dustParticle != null){
				dustParticle.gameObject.SetActive(true);
			}
			// Every entry starts its own timer, so the earliest pending timer hides the dust even
			// if a later entry happened.
			StartCoroutine(ResetParticleEffect(2f));
		}
	}

	IEnumerator ResetParticleEffect(float time){
		yield return new WaitForSeconds(time);
		if(dustParticle != null){
			dustParticle.gameObject.SetActive(false);
		}
	}
}
