/*
 * Controls one level marker on the map through three states (locked, unlocked, completed) kept in
 * isLocked and isCompleted. The setPointer methods switch the lock icon, level number, star and
 * back light at once; transitionToUnlocked and transitionToCompleted animate the change and reach
 * the same end state after a delay. The back light grows or shrinks through coroutines that
 * restart themselves each frame. Clicks act only on an unlocked, not-completed marker, asking
 * LevelSelectionUImanager to collect the bonus.
 */
using UnityEngine;
using System.Collections;

public class GpsPointerScript : MonoBehaviour 
{
	public bool isBossPointer;
	[HideInInspector]
	public bool isLocked, isCompleted;

	public Transform lockedPointer;
	public Transform brokenPointer;
	public Transform backLight;
	public TextMesh levelNumText;
	public GameObject star;

	Transform camRef;
	// Use this for initialization
	void Awake () 
	{
		// Every marker starts locked, so later state calls begin from a known state.
		setPointerLocked ();
	}
	void Start()
	{
		// The camera's original position is the start of the star's flight in
		// transitionToCompleted.
		camRef = LevelProgressionManager.instance.camOrgPosTransform;
	}
	void OnMouseDown()
	{
		if (!isLocked && !isCompleted) 
		{
			print ("mouse clicked");
			LevelSelectionMusic.instance.ButtonSound ();

			LevelSelectionUImanager.instance.collectAvailableBonus ();
		}
	}
	public void setPointerLocked()
	{
		if (!isBossPointer) 
		{
			lockedPointer.gameObject.SetActive (true);
		}

		backLight.localScale = new Vector3 (1,1,1);
		StartCoroutine (turnOffBackLight());
		star.SetActive (false);

		isLocked = true;
		isCompleted = false;
	}
	/// <summary>
	/// Only runs while Theme_3n4 is active; otherwise the light keeps its current scale. Each frame
	/// it moves 5% toward 0.1, so going from 1 to at most 0.2 takes about 43 frames before the
	/// light snaps and hides.
	/// </summary>
	IEnumerator turnOffBackLight()
	{
		if (LevelProgressionManager.instance.Theme_3n4.gameObject.activeSelf) 
		{
			yield return null;
			backLight.localScale = Vector3.Lerp (backLight.localScale, new Vector3 (0.1f, 0.1f, 1), 0.05f);
			if (backLight.localScale.y > 0.2f) {
				StartCoroutine (turnOffBackLight ());
			} else {
				backLight.localScale = new Vector3 (0.1f, 0.1f, 1);
				backLight.gameObject.SetActive (false);
			}
		}



	}

	public void setPointerUnLocked()
	{
		if (!isBossPointer) 
		{
			lockedPointer.gameObject.SetActive (false);
			levelNumText.gameObject.SetActive (true);
		}

		backLight.localScale = new Vector3 (0.1f ,0.1f,1);
		star.SetActive (false);
		backLight.gameObject.SetActive (true);
		StartCoroutine (turnOnBackLight());
		GetComponent<BoxCollider>().enabled = true;
		isLocked = false;
		isCompleted = false;
	}
	/// <summary>
	/// Not theme-gated. Starting at 0.1, each frame closes 5% of the gap to 1, so reaching 0.95
	/// takes about 57 frames before the scale snaps to 1.
	/// </summary>
	IEnumerator turnOnBackLight()
	{
		backLight.gameObject.SetActive (true);
		yield return null;
		backLight.localScale = Vector3.Lerp (backLight.localScale, new Vector3 (1, 1, 1), 0.05f);
		if (backLight.localScale.y < 0.95f) {
			StartCoroutine (turnOnBackLight ());
		} else {
			backLight.localScale = new Vector3 (1, 1, 1);
		}

	}
	public void setPointerCompleted()
	{
		if (!isBossPointer) 
		{
			lockedPointer.gameObject.SetActive (false);
			levelNumText.gameObject.SetActive (false);
		} 
		else 
		{
			lockedPointer.gameObject.SetActive (true);
			GetComponent<MeshRenderer> ().enabled = false;
		}

		// The scale is reset to full only under Theme_3n4, the same condition turnOffBackLight
		// needs before it shrinks.
		if (LevelProgressionManager.instance.Theme_3n4.gameObject.activeSelf) 
		{
			backLight.localScale = new Vector3 (1,1,1);
		}
		StartCoroutine (turnOffBackLight());
		star.SetActive (true);
		isLocked = false;
		isCompleted = true;
	}
	public void transitionToCompleted()
	{
		Vector3[] path = new Vector3[3];
		path[0] = camRef.position;
		// The midpoint between camera and star, dropped 150 units, bends the path into a downward
		// arc.
		path[1] = new Vector3((star.transform.position.x +camRef.position.x)/2,(star.transform.position.y +  camRef.position.y)/2-150, (star.transform.position.z + camRef.position.z)/2);
		path[2] =  star.transform.position;

		LevelSelectionMusic.instance.StarCollectButtonSound ();

		// MoveFrom with a path makes the star leave the camera position and travel the three
		// points to its own place over 2 s.
		iTween.MoveFrom (star.gameObject, iTween.Hash ("position", LevelProgressionManager.instance.camOrgPosTransform.position,
			"path", path,"movetopath" ,true,
			"time", 2f, "easetype", iTween.EaseType.easeInCirc));

		StartCoroutine (delaySetCompleted());

	}
	public void transitionToUnlocked()
	{
		// The collider stays off until setPointerUnLocked turns it back on 0.25 s later; the
		// broken pointer is destroyed after 3 s.
		GetComponent<BoxCollider>().enabled = false;
		if (!isBossPointer) 
		{
			lockedPointer.gameObject.SetActive (false);
			brokenPointer.gameObject.SetActive (true);
			Destroy (brokenPointer.gameObject, 3);
		}

		StartCoroutine (delayUnlocking());
	}
	IEnumerator delayUnlocking()
	{
		yield return new WaitForSeconds (0.25f);
		setPointerUnLocked ();

	}
	/// <summary>
	/// Shows the star at once, resets the light at 0.25 s, and sets the final state at 2.05 s, just
	/// after the 2 s star flight ends.
	/// </summary>
	IEnumerator delaySetCompleted()
	{
		star.SetActive (true);

		yield return new WaitForSeconds (0.25f);
		backLight.localScale = new Vector3 (1,1,1);
		StartCoroutine (turnOffBackLight());
		yield return new WaitForSeconds (1.8f);

		if (!isBossPointer) 
		{
			lockedPointer.gameObject.SetActive (false);
			levelNumText.gameObject.SetActive (false);
		} 
		else 
		{
			lockedPointer.gameObject.SetActive (true);
			GetComponent<MeshRenderer> ().enabled = false;
			brokenPointer.gameObject.SetActive (true);
			Destroy (brokenPointer.gameObject, 3);
		}

		isLocked = false;
		isCompleted = true;
	}
}
