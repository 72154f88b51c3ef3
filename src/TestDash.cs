/*
 * For two seconds the coroutine eases this object toward the player's starting position with a
 * fixed -30° Z tilt. It then adds a Rigidbody to any child named pCylinder6 and sets finishFlag,
 * and from then on Update pushes the player's own Rigidbody each frame.
 */
using UnityEngine;
using System.Collections;

public class TestDash : MonoBehaviour 
{

	public Transform player;

	bool finishFlag = false;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine (DashEffect ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (finishFlag) 
		{
			BlownEffect ();		
		}
	}

	IEnumerator DashEffect()
	{
		float startTime = Time.time;

		// Captured once, so the object chases where the player was at the start, not where it is
		// now.
		Vector3 toPosition = player.transform.position;

		while (Time.time < startTime + 2f) 
		{
			transform.position = Vector3.Lerp (this.gameObject.transform.position, toPosition, 1.4f * Time.deltaTime);
			transform.rotation = Quaternion.Euler(0f, 0f, -30f);
			yield return null;
		}

		finishFlag = true;

		foreach (Transform child in player.gameObject.GetComponentsInChildren<Transform>())
		{
			if (child.gameObject.name == "pCylinder6") 
			{
				child.gameObject.AddComponent<Rigidbody>();
			}
		}
	}

	void BlownEffect()
	{
		if (player.GetComponent<Rigidbody> () != null) 
		{
			// The impulse is added again every frame, so the push keeps building; nothing happens
			// if the player root has no Rigidbody.
			player.GetComponent<Rigidbody> ().AddForce (5f, 1f, 5f, ForceMode.Impulse);
		}
	}
}
