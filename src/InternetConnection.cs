using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the no-connection alert (its RawImage is localised with the noInternetConnection key) when
/// a collect needs a connection that the phone does not have; the alert hides itself again.
/// </summary>
public class InternetConnection : MonoBehaviour {

	public static InternetConnection instance;

	public GameObject noConnectionAlert;
	public float alertTime = 2.0f;

	void Awake () {
		instance = this;
		noConnectionAlert.SetActive (false);
	}

	public void NoConnectionAlert () {
		noConnectionAlert.SetActive (true);
		StopAllCoroutines ();
		StartCoroutine (HideAlert ());
	}

	IEnumerator HideAlert () {
		yield return new WaitForSeconds (alertTime);
		noConnectionAlert.SetActive (false);
	}
}
