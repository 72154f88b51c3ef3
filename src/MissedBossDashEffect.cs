/*
 * Ends the run when the grounded player gets past the boss. Update freezes the player, and
 * CamAnimation swings the camera's parent toward the boss. bossDashEffectCoroutine then lunges the
 * boss at the player, releases the player with a push, moves the camera behind and above, and
 * calls GameManager.GameOver. missedFlag and the static missGameOverFlag let the sequence start at
 * most once per Awake.
 */
using UnityEngine;
using System.Collections;

public class MissedBossDashEffect : MonoBehaviour {

	public static MissedBossDashEffect instance;
	[HideInInspector]
	public Transform Player;
	private Transform cam;
	private Vector3 tempPlayerVelocity;
	[HideInInspector]
	public bool missedFlag;
	private GameObject CamParent;
	private bool bossDashFlag;
	private bool rollOffFlag;
	[HideInInspector]
	public bool playerAddRgFlag;
	private bool playerNearFlag;
	private bool playerForceFlag;
	private float playerX;
	private Quaternion toRotationTemp;
	private Material assignedMat;
	public static bool missGameOverFlag; 

	void Awake () {
		instance = this;
		missGameOverFlag = false;

	}


	// Use this for initialization
	void Start () {

		Player = LattuCollision.instance.gameObject.transform;
		cam = CamController.instance.transform;
		missedFlag = false;
		bossDashFlag = false;
		rollOffFlag = false;
		playerAddRgFlag = false;
		playerNearFlag = false;
	}
	
	// Update is called once per frame
	void Update () {

		// Started as MissedOppDashEffect starts its dash: the grounded player has passed the boss by
		// more than 2.5 on z during the race, before the rams have beaten it.
		if (transform.position.z - Player.position.z < -2.5f && !missedFlag && !missGameOverFlag && GlobalValues.gameStarted && !GameManager.instance.gameOverFlag && MovementController.instance.isGrounded && !BossFight.bossDiedFlag && !MovementController.instance.isLevelComplete) {
			MovementController.instance.isDead = true;
			missedFlag = true;
			missGameOverFlag = true;
			// The velocity is saved before freezing so the player can resume it when the dash
			// ends.
			tempPlayerVelocity = Player.GetComponent<Rigidbody> ().velocity;
			Player.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			CamParent = cam.parent.gameObject;
			// cam must have a parent at this point, or cam.parent.gameObject throws.
			toRotationTemp = Quaternion.LookRotation (transform.position - cam.position);
			StartCoroutine (CamAnimation (toRotationTemp));
		}

		if (playerForceFlag) {

			// At exactly x = 0 neither branch runs, so playerX keeps its last value, which is 0 at
			// first. The impulse is added every frame while playerForceFlag is set, pushing the
			// player sideways from the centre and forward.
			if (Player.transform.position.x < 0)
				playerX = -100f;
			if (Player.transform.position.x > 0)
				playerX = 100f;

			Player.gameObject.GetComponent<Rigidbody> ().AddForce (playerX, 0f, 500f, ForceMode.Impulse);
		}

		if (transform.position.z > Player.transform.position.z - 0.5f && playerNearFlag) {
			playerForceFlag = true;
		}
	}

	IEnumerator CamAnimation(Quaternion toRotation){
		float startTime = Time.time;
		float endTime = 1.3f;

		while (Time.time < startTime + endTime) 
		{
			CamParent.transform.rotation = Quaternion.Lerp (CamParent.transform.rotation, toRotation, 3f * Time.deltaTime );

			yield return null;
		}

		yield return new WaitForSeconds (0.1f);

		StartCoroutine (bossDashEffectCoroutine ());

	}


	IEnumerator bossDashEffectCoroutine(){
		
		StopCoroutine (CamAnimation (toRotationTemp));

		float startTime = Time.time;
		float endTime = 0.4f;

		// The target is the player's position at the start of the dash. The loop ends after 0.4 s,
		// or as soon as the boss is within 0.5 of the player on z.
		Vector3 toPosition = Player.transform.position;

		// The sign of the 20-degree roll depends on which side of x = 0 the player is on.
		if (Player.transform.position.x < 0)
			transform.rotation = Quaternion.Euler (30f, 0f, 20f);
		if (Player.transform.position.x > 0)
			transform.rotation = Quaternion.Euler (30f, 0f, -20f);

		while (Time.time < startTime + endTime) 
		{
			playerNearFlag = true;

			transform.position = Vector3.Lerp (this.gameObject.transform.position , toPosition , 8f * Time.deltaTime);

			if (transform.position.z > Player.transform.position.z - 0.5f) {
				break;
			}

			yield return null;
		}

		StopCoroutine (bossDashEffectCoroutine ());

		StartCoroutine (ReverseCamAnimation ());

		Player.GetComponent<Rigidbody>().velocity = tempPlayerVelocity;

			playerForceFlag = true;

			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		
			Player.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;

			this.gameObject.transform.GetChild (3).transform.localRotation = Quaternion.Euler (0f, transform.localEulerAngles.y, 0f);

			GameManager.instance.GameOver ();
		

	}

	 IEnumerator ReverseCamAnimation(){

		float startTime = Time.time;
		float endTime = 0.5f;

		// Places the camera's parent 10 up and 17 ahead of the boss on z, then eases its pitch to
		// 20 degrees over 0.5 s.
		CamParent.transform.position = new Vector3 (CamParent.transform.position.x, 10f, this.gameObject.transform.position.z + 17f);

		Quaternion toRotation = Quaternion.Euler (20f, 0f, 0f);

		while (Time.time < startTime + endTime) 
		{
			CamParent.transform.rotation = Quaternion.Lerp (CamParent.transform.rotation, toRotation, 8f * Time.deltaTime );

			yield return null;
		}

		yield return new WaitForSeconds (0.1f);


	}
}
