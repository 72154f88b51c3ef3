/*
 * Runs the camera's special effects by setting flags that Update then eases, each frame, toward
 * fixed targets on the CustomSmoothFollow component, on the camera child's local transform and on
 * Time.timeScale. On the death path, dieCamEffect swings the camera to a side view while speeding
 * time up. fallCamEffect then switches to a reset phase, and once the camera's local x falls
 * between -1.5 and 1.5, the dieCamReset coroutine zooms in, brings time scale back to 1 and snaps
 * the camera to its starting pose. Level completion runs zoomEffects: a short slow-motion
 * pull-out, then a zoom-in that turns toward the bike.
 */
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Utility;
using UnityEngine;

public class CamController : MonoBehaviour
{

	//Camera Variables

	public static CamController instance;

	public GameObject cam;
	/// <summary>
	/// Captured in Start and restored exactly at the end of dieCamReset, because the reset lerps
	/// never land on it.
	/// </summary>
	private Vector3 camOrgPos;

	public CustomSmoothFollow csf;
	public GameObject buyEffectPrefab;

	private bool zoomOutnew;
	private bool zoomInnew;

	[HideInInspector]
	public bool dieCam;

	private bool resetDieCam;
	private bool dieCamIsReset;
	private bool resetTimeScale;
	private bool dieCamZoom;
	private Vector3 dieCamPos;
	private Vector3 dieCamEuler;
	private Quaternion newRotation;

	void Awake(){
		instance = this;

	}
	// Use this for initialization
	// Initial Values
	void Start ()
	{
		newRotation = new Quaternion ();
		zoomOutnew = false;
		zoomInnew = false;
		camOrgPos = cam.transform.localPosition;
		dieCam = false;
		resetDieCam = false;
		dieCamIsReset = false;
		resetTimeScale = false;
		dieCamZoom = false;

		// Side-view pose in the camera's local space, used as the target while dieCam is true.
		dieCamPos = new Vector3 (-28f, 1.4f, -0.25f);
		dieCamEuler = new Vector3 (5f, 70f, 0f);

	}

	// Update is called once per frame

	void Update ()
	{

		// Lerp with rate * deltaTime closes a fraction of the remaining gap each frame: from
		// distance 20 at 60 fps, 2/60 of the 23-unit gap moves it about 0.77 toward 43. Scaled
		// deltaTime shrinks as timeScale drops toward 0.3, so the easing slows down as it goes.
		if (zoomOutnew == true) {
			csf.distance = Mathf.Lerp (csf.distance, 43f, 2f * Time.deltaTime);
			Time.timeScale = Mathf.Lerp (Time.timeScale, 0.3f, 5f * Time.deltaTime);
		}
		if (zoomInnew == true) {
			csf.distance = Mathf.Lerp (csf.distance, 15.5f, 1.5f * Time.deltaTime);
			csf.height = Mathf.Lerp (csf.height, -2f, 1.5f * Time.deltaTime);

			// Aims this object at the bike; Slerp then turns it part of the way each frame.
			newRotation = Quaternion.LookRotation (csf.bike.position - transform.position);

			transform.rotation = Quaternion.Slerp (transform.rotation, newRotation, 1.5f * Time.deltaTime);
		}

		// The death effects use unscaledDeltaTime so their easing speed does not depend on the
		// time scale they are changing.
		if (dieCam == true) {
			Time.timeScale = Mathf.Lerp (Time.timeScale, 1.3f, 3f * Time.unscaledDeltaTime);
			cam.transform.localPosition = Vector3.Lerp (cam.transform.localPosition, dieCamPos, 2.5f * Time.unscaledDeltaTime);
			cam.transform.localRotation = Quaternion.Slerp (cam.transform.localRotation, Quaternion.Euler (dieCamEuler), 2.5f * Time.unscaledDeltaTime);
		}

		if (resetDieCam == true) {
			Time.timeScale = Mathf.Lerp (Time.timeScale, 0.5f, 5f * Time.unscaledDeltaTime);
			cam.transform.localPosition = Vector3.Lerp (cam.transform.localPosition, camOrgPos, 5f * Time.unscaledDeltaTime);
			cam.transform.localRotation = Quaternion.Slerp (cam.transform.localRotation, Quaternion.Euler (Vector3.zero), 5f * Time.unscaledDeltaTime);
			// Moves this object back 0.01 on local z every frame for as long as the reset phase is
			// on.
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z - 0.01f);

			// The coroutine starts only when the camera's local x is strictly between -1.5 and 1.5
			// and dieCamIsReset is still false.
			if (dieCamIsReset == false) {
				if (cam.transform.localPosition.x < 1.5) {
					if (cam.transform.localPosition.x > -1.5f) {
						StartCoroutine (dieCamReset ());
					}
				}
			}
		}

		if (resetTimeScale == true) {
			Time.timeScale = Mathf.Lerp (Time.timeScale, 1f, 3f * Time.unscaledDeltaTime);

			// Lerp only approaches 1, so above 0.95 the value is snapped to exactly 1 and the
			// restore stops.
			if (Time.timeScale > 0.95f) {
				Time.timeScale = 1f;
				resetTimeScale = false;
			}
		}

		// Pulls the follow distance toward 0.5 and the camera child toward its local origin, for a
		// close-up.
		if (dieCamZoom == true) {
			csf.distance = Mathf.Lerp (csf.distance, 0.5f, 3f * Time.unscaledDeltaTime);
			cam.transform.localPosition = Vector3.Lerp (cam.transform.localPosition, Vector3.zero, 3f * Time.unscaledDeltaTime);
			csf.height = Mathf.Lerp (csf.height, 0.2f, 3f * Time.unscaledDeltaTime);
		}
	}

	//Cam Shake

	public void shakeCamOnHit ()
	{
		// Shakes this object's local position by up to (2, 1.25, 1) over 0.5 s with linear easing.
		iTween.ShakePosition (gameObject, iTween.Hash ("amount", new Vector3 (2f, 1.25f, 1), "time", 0.5f, "isLocal", true, "easeType", iTween.EaseType.linear));
	}

	//Cam Effect When Die

	public void dieCamEffect ()
	{
		dieCam = true;
		csf.changeFOV (80f, false, false);
	}

	//Cam Effect When Fall

	public void fallCamEffect ()
	{
		dieCam = false;
		resetDieCam = true;

		csf.useUnscaledTime = true;
		csf.useUnscaledLookAt = true;
	}



	/// <summary>
	/// The timeline is: zoom starts, time-scale restore begins 0.15 s later, zoom ends and
	/// dieCamIsReset is set 6 s after that, and 0.1 s later the pose snaps back. WaitForSeconds
	/// counts scaled time, so these waits last longer while timeScale is below 1.
	/// </summary>
	IEnumerator dieCamReset ()
	{
		dieCamZoom = true;
		csf.changeFOV (100f, true, true);

		yield return new WaitForSeconds (0.15f);

		resetTimeScale = true;

		yield return new WaitForSeconds (6f);

		dieCamZoom = false;
		csf.changeFOV (80f, false, false);
		dieCamIsReset = true;

		yield return new WaitForSeconds (0.1f);

		resetDieCam = false;
		cam.transform.localPosition = camOrgPos;
		cam.transform.localRotation = Quaternion.Euler (Vector3.zero);

	}

	//Change Cam Target After Finish(For Bike Movement)

	public void ChangeFollowTarget (Transform newTarget)
	{
		csf.target = newTarget;
	}

	//Cam Effect on Level Complete

	public void LevelCompleteEffect ()
	{
		StartCoroutine (zoomEffects ());
	}

	/// <summary>
	/// The zoom-out lasts 0.5 s of scaled time. After that, zoomInnew stays on, because nothing in
	/// this class clears it.
	/// </summary>
	IEnumerator zoomEffects ()
	{
		zoomOutnew = true;


		yield return new WaitForSeconds (0.5f);

		zoomOutnew = false;

		csf.changeFOV (90f, true, false);

		zoomInnew = true;
	}

	// Level complete camera effect

	public void finishEffect ()
	{
		// Parented to this object; BuyFinishEffect instead parents to the first child at 4.5 units
		// up. Both copies are destroyed after 1.5 s.
		GameObject buyEffect = Instantiate (buyEffectPrefab, transform);
		Destroy (buyEffect, 1.5f);
	}

	public void BuyFinishEffect(){
		GameObject buyEffect = Instantiate (buyEffectPrefab, transform.GetChild(0));
		buyEffect.transform.localPosition = new Vector3 (0f, 4.5f, 0f);
		buyEffect.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		buyEffect.transform.localScale = Vector3.one;
		Destroy (buyEffect, 1.5f);
	}

}
