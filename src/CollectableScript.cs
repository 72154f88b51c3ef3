/*
 * When a collider tagged "PlayerBike" enters, spawns the score effect 6 units further along z from
 * the bike and schedules both objects for destruction. It then notifies GameManager, ScoreManager
 * and UIManager and plays the "buy" sound; the score text refresh waits 1.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectableScript : MonoBehaviour
{

	public GameObject scoreEffect;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "PlayerBike") {
			GameObject scoreEffectRef = Instantiate (scoreEffect, other.transform.position, Quaternion.identity);
			scoreEffectRef.transform.position = new Vector3 (scoreEffectRef.transform.position.x, scoreEffectRef.transform.position.y, scoreEffectRef.transform.position.z + 6f);
			// This object is destroyed after 1.5 s, which is later than the 1.3 s coroutine on
			// this component, so the score refresh still runs.
			Destroy (gameObject, 1.5f);
			Destroy (scoreEffectRef, 1f);
			GameManager.instance.collected ();
			ScoreManager.instance.grantPoints (1.0f);
			StartCoroutine (UpdateScoreCoroutine (1.3f));
			UIManager.instance.UpdateFlightTime ();
			// When soundFx is already playing, the sound goes through the background one-shot path
			// instead of PlaySfx.
			if(SoundManager.instance.soundFx.isPlaying){
				SoundManager.PlayBgAudioOneShot ("buy");
			}else{
				SoundManager.PlaySfx ("buy");
			}
	
		}

	}

	IEnumerator UpdateScoreCoroutine(float delayTime){
		yield return new WaitForSeconds (delayTime);
		UIManager.instance.UpdateScoreText ();
	}
}
