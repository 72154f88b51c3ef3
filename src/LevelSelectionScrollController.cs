/*
 * Lets the player drag the level map along z with a vertical touchpad and springs it back to a
 * rest position on release. The rest position and lower limit are taken 4 seconds after Start and
 * refreshed by the progression manager after each unlock transition. Input is ignored while that
 * manager is transitioning or zoomed in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectionScrollController : MonoBehaviour {
	public static LevelSelectionScrollController instance;
	public TouchpadVertical		touchpadVertical;
	public Transform			LevelsWorldHolder;
	Vector3				orgWorldPos;
	bool				resettingToOrgPos;
	bool				positionSet;
	[HideInInspector]
	public bool			scrolling;

	float				scrollLimit;

	void Awake() {
		instance = this;
	}

	void Start() {
		orgWorldPos = Vector3.zero;
		positionSet = false;
		scrolling = false;
		StartCoroutine(delayOrgPosSetting());
	}

	IEnumerator delayOrgPosSetting(){
		yield return new WaitForSeconds (4f);
		setPosAndLimit ();
		positionSet = true;
	}
		
	public void setPosAndLimit(){
		orgWorldPos = LevelsWorldHolder.position;
		// The map can be dragged at most 2800 units toward -z from the rest position.
		scrollLimit = LevelsWorldHolder.position.z - 2800f;
	}
		
	void Update() {
		if (LevelProgressionManager.instance.levelTransitioning || !positionSet || LevelProgressionManager.instance.zoomInOnPoint) {
			return;
		}
			
		if (touchpadVertical.VerticalValue < 0f) {
			resettingToOrgPos = false;
			scrolling = true;
			if (LevelsWorldHolder.position.z > scrollLimit) {
				// A Lerp with t = 1 jumps straight to the target, so each frame moves ten times
				// the clamped input, at most 500 units. Upward drags move five times the input, at
				// most 250 units, and stop 100 short of the rest position.
				LevelsWorldHolder.position = Vector3.Lerp (LevelsWorldHolder.position, new Vector3 (LevelsWorldHolder.position.x, LevelsWorldHolder.position.y, LevelsWorldHolder.position.z + Mathf.Clamp (touchpadVertical.VerticalValue, -50f, 0f) * 10), 1f);
			}
		} else if (touchpadVertical.VerticalValue > 0f) {
			resettingToOrgPos = false;
			scrolling = true;
			if (LevelsWorldHolder.position.z < orgWorldPos.z - 100) {
				LevelsWorldHolder.position = Vector3.Lerp (LevelsWorldHolder.position, new Vector3 (LevelsWorldHolder.position.x, LevelsWorldHolder.position.y, LevelsWorldHolder.position.z + Mathf.Clamp (touchpadVertical.VerticalValue, 0f, 50f) * 5), 1f);				
			}
		} else if (!touchpadVertical.IsPressed) {
			if (resettingToOrgPos) {
				return;
			}
			// The guard stops the tween from restarting every frame. scrolling clears 1 second
			// later, which lets the progression manager's auto scroll resume.
			resettingToOrgPos = true;
			iTween.MoveTo (LevelsWorldHolder.gameObject, iTween.Hash ("position", orgWorldPos, "time", 0.85f, "easetype", iTween.EaseType.easeOutElastic));
			StartCoroutine(resetScrollFlag());
		}
	}

	IEnumerator resetScrollFlag(){
		yield return new WaitForSeconds (1f);
		scrolling = false;
	}
}
