/*
 * Runs the level selection map. It reads saved progress, turns the playing level into an index
 * into a ring of map pointers, marks earlier pointers completed and scrolls the world so the right
 * pointer is in view. When the player returns from a won level, the map first shows the previous
 * pointer, then animates it to completed and the current one to unlocked while the camera looks
 * on. advanceToNextLevel waits for that animation, zooms the camera in and loads the level scene.
 * The scroll controller reads levelTransitioning and zoomInOnPoint to block touch scrolling, and
 * its scrolling flag pauses the auto scroll here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using VacuumShaders.CurvedWorld;

public class LevelProgressionManager : MonoBehaviour {
	public static LevelProgressionManager instance;

	bool					levelChanged;
	bool					levelAdvancing;
	public bool				deletePrefs;
	[Space]
	public Transform[]		pointers;
	[Space]
	Transform 				currentLevelPointer;
	int						currentLevelPointerIndex;
	Transform 				nextLevelPointer;
	int						nextLevelPointerIndex;
	Transform 				previousPointer;
	int						previousPointerIndex;
	[Space]
	public Transform		mainCam;
	public Transform		camOrgPosTransform;
	public GameObject 		winEffect;
	[Space]

	[HideInInspector]
	public bool 			zoomInOnPoint;
	[SerializeField]
	int						levelToPlay;
	bool					zoomOut;
	Vector3 				mainCamOrgPos;
	float 					scrollPointZ;
	float 					scrollPointDistance;
	int						scrollLimiter;
	public int 				currentLevel;
	int						playingLevel;
	int 					noOfLevels;
	int 					loopCount;
	int						pointerNum;
	bool					useLookat;
	[HideInInspector]
	public bool				levelTransitioning;
	bool					startWithPreviousPointer;
	bool					changingScrollPoint;
	Vector3					lookatTarget;
	Quaternion				newRotation;
	Camera					camRef;
	float					zoomInSpeed;

	[Space]
	public GameObject		Theme_1n2;
	public GameObject		Theme_3n4;
	public GameObject		Theme_5n6;

	void Awake() {
		if (deletePrefs) {
			// This runs before the reads below, so each key falls back to its default: current
			// level 1, playing level 1, loop 0, not complete.
			PlayerPrefs.DeleteAll ();
		}

		if (instance == null) {
			instance = this;
		}
			
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 1);
		playingLevel = PlayerPrefs.GetInt ("playingLevel", 1);
		noOfLevels = SceneManager.sceneCountInBuildSettings - 4;
		loopCount = PlayerPrefs.GetInt ("loopCount", 0);
		// This is the 1-based map position within the current loop. Example: 30 levels, playing
		// level 32 and loop 1 give pointer 2, which Start stores as index 1.
		pointerNum = playingLevel - (noOfLevels * loopCount);
		// The value is 1 when a level was just won, and the map then starts on the previous
		// pointer and plays the unlock transition.
		levelChanged = (PlayerPrefs.GetInt ("isLevelComplete") == 1) ? true : false;
		startWithPreviousPointer = levelChanged;

		// These are the start values for the auto scroll, which pushes the world back until the
		// tracked pointer's z drops to 501 or below.
		scrollPointDistance = 100f;
		scrollLimiter = 500;
		useLookat = false;
		levelTransitioning = false;
		changingScrollPoint = false;
		camRef = mainCam.GetComponent<Camera>();
		zoomInSpeed = 1.5f;
		levelAdvancing = false;
	}

	void Start () {
		mainCamOrgPos = camOrgPosTransform.position;
		currentLevelPointerIndex = pointerNum - 1;
		// Indices wrap around the pointer array, so the last pointer's next is 0 and pointer 0's
		// previous is the last.
		if (currentLevelPointerIndex == pointers.Length - 1) {
			nextLevelPointerIndex = 0;
		} else {
			nextLevelPointerIndex = currentLevelPointerIndex + 1;
		}

		if (currentLevelPointerIndex == 0) {
			previousPointerIndex = pointers.Length - 1;
		} else {
			previousPointerIndex = currentLevelPointerIndex - 1;
		}
		// Each index range shows two of the three theme objects, index 0 shows all three, and
		// indices from 24 up leave them as they were.
		if (currentLevelPointerIndex >= 1 && currentLevelPointerIndex <= 8) {
			Theme_1n2.SetActive (true);
			Theme_3n4.SetActive (true);
			Theme_5n6.SetActive (false);

		} else if (currentLevelPointerIndex >= 9 && currentLevelPointerIndex <= 16) {
			Theme_1n2.SetActive (false);
			Theme_3n4.SetActive (true);
			Theme_5n6.SetActive (true);

		} else if (currentLevelPointerIndex >= 17 && currentLevelPointerIndex < 24) {
			Theme_1n2.SetActive (true);
			Theme_3n4.SetActive (false);
			Theme_5n6.SetActive (true);
		} else if (currentLevelPointerIndex == 0) {
			Theme_1n2.SetActive (true);
			Theme_3n4.SetActive (true);
			Theme_5n6.SetActive (true);
		}
		print ("currentLevelPointerIndex " + currentLevelPointerIndex);
		currentLevelPointer = pointers [currentLevelPointerIndex];
		nextLevelPointer = pointers [nextLevelPointerIndex];
		previousPointer = pointers [previousPointerIndex];

		if (levelChanged) {
			// Only pointers in the same half of the array as the target are marked completed,
			// starting at the half boundary when the target is in the upper half. Pointers whose
			// great-grandparent object is inactive are skipped throughout.
			if (previousPointerIndex >= pointers.Length / 2) {
				for (int i = pointers.Length / 2; i < previousPointerIndex; i ++) {
					if (pointers [i].parent.parent.parent.gameObject.activeSelf) {
						pointers [i].GetComponent<GpsPointerScript> ().setPointerCompleted ();
					}
				}
			} else {
				for (int i = 0; i < previousPointerIndex; i ++) {
					if (pointers [i].parent.parent.parent.gameObject.activeSelf) {
						pointers [i].GetComponent<GpsPointerScript> ().setPointerCompleted ();
					}
				}
			}
			if (previousPointer.parent.parent.parent.gameObject.activeSelf) {
				previousPointer.GetComponent<GpsPointerScript> ().setPointerUnLocked ();
				// The previous pointer shows the level just won, one below the saved playing
				// level.
				previousPointer.GetComponent<GpsPointerScript> ().levelNumText.text = (playingLevel - 1).ToString ();
			}
		} else {
			if (currentLevelPointerIndex >= pointers.Length / 2) {
				for (int i = pointers.Length / 2; i < currentLevelPointerIndex; i ++) {
					if (pointers [i].parent.parent.parent.gameObject.activeSelf) {
						pointers [i].GetComponent<GpsPointerScript> ().setPointerCompleted ();
					}
				}
			} else {
				for (int i = 0; i < currentLevelPointerIndex; i ++) {
					if (pointers [i].parent.parent.parent.gameObject.activeSelf) {
						pointers [i].GetComponent<GpsPointerScript> ().setPointerCompleted ();
					}
				}
			}
			// On the very first level the pointer starts locked and unlocks after 1.5 seconds,
			// unless the map was reached through a failed level.
			if (playingLevel == 1 && !LevelSelectionUImanager.instance.isLevelFailed) {
				if (currentLevelPointer.parent.parent.parent.gameObject.activeSelf) {
					currentLevelPointer.GetComponent<GpsPointerScript> ().setPointerLocked ();
					StartCoroutine (delayCurrentPointTransition ());
				}
			} else {
				if (currentLevelPointer.parent.parent.parent.gameObject.activeSelf) {
					currentLevelPointer.GetComponent<GpsPointerScript> ().setPointerUnLocked ();
				}
			}

			if (currentLevelPointer.parent.parent.parent.gameObject.activeSelf) {
				currentLevelPointer.GetComponent<GpsPointerScript> ().levelNumText.text = playingLevel.ToString ();
			}
		}

		scrollWorld ();
		lookatTarget = currentLevelPointer.position;
		newRotation = camOrgPosTransform.rotation;

		// Fades the screen in if the previous scene left it faded.
		if (LevelSelectionUImanager.instance.isFaded) {
			StartCoroutine(LevelSelectionUImanager.instance.fadeOut ());
		}
	}
		
	void Update() {
		// A new smoothScrollWorld coroutine starts each frame unless the user is dragging or the
		// scroll point is switching, and each one moves the world a single step.
		if (!changingScrollPoint && !LevelSelectionScrollController.instance.scrolling) {
			StartCoroutine (smoothScrollWorld (0.005f));
		}
	}

	IEnumerator smoothScrollWorld(float speed){
		if (startWithPreviousPointer) {
			scrollPointZ = previousPointer.position.z;
		} else {
			scrollPointZ = currentLevelPointer.position.z;
		}

		if (scrollPointZ > 0f) {
			scrollPointDistance = -(scrollLimiter - scrollPointZ);
		}
		if (scrollPointZ > scrollLimiter + 1) {             //	wait for 500 z
			yield return new WaitForSeconds (speed * Time.deltaTime);
			// The world moves toward -z by a fraction of 50 units that grows with the pointer's
			// distance past 500. Example: a pointer at z 800 gives a distance of 300 and, at 60
			// frames per second, a fraction of 2 * 30 * 0.016 = 0.96, so about 48 units per frame.
			transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 50f), 2 * (scrollPointDistance / 10) * Time.deltaTime);
			if (startWithPreviousPointer) {
				scrollPointZ = previousPointer.position.z;
			} else {
				scrollPointZ = currentLevelPointer.position.z;
			}
			if (scrollPointZ > 0f) {
				// The distance is floored at 1 so the step fraction stays positive.
				scrollPointDistance = -(scrollLimiter - scrollPointZ) > 1f ? -(scrollLimiter - scrollPointZ) : 1f;
			}
		} else {
			// Once the previous pointer is in view, the switch to the current pointer begins.
			if (startWithPreviousPointer) {
				StartCoroutine (changeScrollPoint ());
			}
		}
	}

	IEnumerator changeScrollPoint(){
		// The flag stops Update from starting more scroll steps for the 5.5 seconds this takes.
		// When a level was just won the unlock transition runs within that time, and afterwards
		// scrolling follows the current pointer.
		changingScrollPoint = true;
		yield return new WaitForSeconds (0.5f);
		if (levelChanged) {
			StartCoroutine (levelTransitionDelay ());
		}
		yield return new WaitForSeconds (5f);
		startWithPreviousPointer = false;
		changingScrollPoint = false;
	}

	void LateUpdate(){
		if (zoomInOnPoint) {
			// Subtracting (0, 0, -8) puts the target 8 units beyond the pointer in z. zoomInSpeed
			// shrinks by 0.02 each frame so the approach eases off, and it is reset to 1.5
			// whenever zooming is off.
			mainCam.position = Vector3.Lerp (mainCam.position, currentLevelPointer.position - new Vector3(0, 0, -8), zoomInSpeed * Time.smoothDeltaTime);
			zoomInSpeed -= 0.02f;
			newRotation = Quaternion.LookRotation (lookatTarget - mainCam.position);
			mainCam.rotation = Quaternion.Slerp (mainCam.rotation, newRotation, 5f * Time.smoothDeltaTime);
			if (mainCam.position.z > currentLevelPointer.position.z - 10f) {
			}
		} else {
			zoomInSpeed = 1.5f;
		}
		if (zoomOut) {
			mainCam.position = Vector3.Lerp (mainCam.position, mainCamOrgPos, 1.5f * Time.smoothDeltaTime);
		}
		if (useLookat) {
			// While looking at a pointer the camera aims 100 units below it and narrows to a 45
			// degree field of view. Otherwise it eases back to the rest rotation and 75 degrees.
			newRotation = Quaternion.LookRotation (new Vector3(lookatTarget.x, lookatTarget.y - 100f, lookatTarget.z) - mainCam.position);
			camRef.fieldOfView = Mathf.Lerp (camRef.fieldOfView, 45f, 1.5f * Time.deltaTime);
			mainCam.rotation = Quaternion.Slerp (mainCam.rotation, newRotation, 2 * Time.smoothDeltaTime);
		} else {
			newRotation = camOrgPosTransform.rotation;
			camRef.fieldOfView = Mathf.Lerp (camRef.fieldOfView, 75f, 1.5f * Time.deltaTime);
			mainCam.rotation = Quaternion.Slerp (mainCam.rotation, newRotation, 2 * Time.smoothDeltaTime);
		}
	}

	IEnumerator levelTransitionDelay(){
		// The whole sequence takes 10.75 seconds of scaled time, during which levelTransitioning
		// blocks touch scrolling, and advanceToNextLevel speeds time up to finish it sooner.
		levelTransitioning = true;
		useLookat = true;
		lookatTarget = previousPointer.position;
		yield return new WaitForSeconds (1.5f);
		previousPointer.GetComponent<GpsPointerScript> ().transitionToCompleted ();
		yield return new WaitForSeconds (1.5f);
		iOSHapticFeedback.Instance.Trigger (iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
		yield return new WaitForSeconds (0.5f);
		GameObject effect = Instantiate (winEffect, previousPointer);	                                // level complete effect
		effect.transform.localPosition = new Vector3 (0f, -10f, 0f);
		currentLevelPointer.GetComponent<GpsPointerScript> ().levelNumText.text = playingLevel.ToString ();
		yield return new WaitForSeconds (2.5f);
		lookatTarget = currentLevelPointer.position;
		yield return new WaitForSeconds (0.75f);
		currentLevelPointer.GetComponent<GpsPointerScript> ().transitionToUnlocked ();
		yield return new WaitForSeconds (3f);
		// When an advance is pending, the look-at is left on, and checkTransition clears it itself
		// once this sequence ends.
		if (!levelAdvancing) {
			useLookat = false;
		}
		Destroy (effect, 0.5f);
		yield return new WaitForSeconds (1f);
		// Records the scrolled world position as the new rest point and scroll limit for touch
		// scrolling.
		LevelSelectionScrollController.instance.setPosAndLimit ();
		levelTransitioning = false;				
	}

	IEnumerator delayCurrentPointTransition(){
		yield return new WaitForSeconds (1.5f);
		currentLevelPointer.GetComponent<GpsPointerScript> ().transitionToUnlocked ();
	}

	void scrollWorld() {
		// Runs synchronously in Start, stepping the world toward -z until the tracked pointer's z
		// is 1000 or less, so the map opens near it.
		if (!levelChanged) {
			scrollPointZ = currentLevelPointer.position.z - 500f;
		} else {
			scrollPointZ = previousPointer.position.z - 500f;
		}
		while (scrollPointZ > scrollLimiter) {
			transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 250f), 5f * Time.deltaTime);
			if (!levelChanged) {
				scrollPointZ = currentLevelPointer.position.z - 500f;
			} else {
				scrollPointZ = previousPointer.position.z - 500f;
			}
		}
	}

	/// <summary>
	/// Moves to the next pointer in the ring and zooms in on it after one second.
	/// </summary>
	void moveToNextPoint(){
		currentLevelPointer = nextLevelPointer;
		changeIndices ();
		nextLevelPointer = pointers [nextLevelPointerIndex];
		StartCoroutine(delayZoomIn());
	}

	IEnumerator delayZoomIn(){
		yield return new WaitForSeconds (1f);
		zoomInOnPoint = true;
	}

	void changeIndices(){
		// Both indices wrap to 0 past the last pointer.
		if (currentLevelPointerIndex == pointers.Length - 1) {
			currentLevelPointerIndex = 0;
		} else {
			currentLevelPointerIndex ++;
		}

		if (nextLevelPointerIndex == pointers.Length - 1) {
			nextLevelPointerIndex = 0;
		} else {
			nextLevelPointerIndex ++;
		}
	}

	public void advanceToNextLevel(){
		if (LaunchNotification.instance.unlockAlert.gameObject.activeSelf) {
			LaunchNotification.instance.DeactiveUnlockAlert ();
		}

		// Repeat calls are ignored once an advance has begun.
		if (levelAdvancing) {
			return;
		}
		levelAdvancing = true;

		if (levelTransitioning) {
			StartCoroutine (checkTransition ());
		} else {
			StartCoroutine (loadScene ());
		}
	}

	IEnumerator checkTransition(){
		yield return null;		
		if (levelTransitioning) {
			// Polls once per frame while the transition runs, easing timeScale toward 2 so the
			// animation plays faster.
			Time.timeScale = Mathf.Lerp (Time.timeScale, 2f, 1.5f * Time.unscaledDeltaTime);
			StartCoroutine (checkTransition ());
		} else {
			// A Lerp with t = 1 sets timeScale straight back to 1.
			Time.timeScale = Mathf.Lerp (Time.timeScale, 1f, 1f);
			if (useLookat) {
				useLookat = false;
			}
			StartCoroutine (loadScene ());
		}
	}

	IEnumerator loadScene(){
		// Zooms the camera in, lowers the shutter after 2 seconds and loads the scene 1.5 seconds
		// after that.
		zoomInOnPoint = true;
		yield return new WaitForSeconds (2f);
		LevelSelectionUImanager.instance.shutterDown ();
		yield return new WaitForSeconds (1.5f);
		// A saved level past the last one means a full loop was finished, so the loop count rises
		// and play restarts at level 1.
		if (currentLevel > noOfLevels) {																		//	indiate level loop change
			int loops = PlayerPrefs.GetInt ("loopCount", 0);
			loops ++;
			PlayerPrefs.SetInt ("loopCount", loops);
			currentLevel = 1;
			PlayerPrefs.SetInt ("currentLevel", currentLevel);
		}
		PlayerPrefs.SetInt("home", 1);
		// A nonzero levelToPlay set in the Inspector overrides the saved level.
		if (levelToPlay == 0) {
			SceneManager.LoadScene ("Level" + currentLevel);
		} else {
			SceneManager.LoadScene ("Level" + levelToPlay);
		}
	}
}
