/*
 * Orbits the camera around the boss for an intro shot. IntroduceBossCamAnim puts the camera under
 * a new pivot at the boss position and disables BossMovement. CamAnimation then turns that pivot.
 */
using UnityEngine;
using System.Collections;

public class IntroduceBossScript : MonoBehaviour {

	public static IntroduceBossScript instance;
	public Transform boss;
	private Transform cam;
	private GameObject CamParent;
	private Quaternion toRotationTemp;

	void Awake () {
		instance = this;

	}

	// Use this for initialization
	void Start () {

		cam = CamController.instance.gameObject.transform;
		toRotationTemp = Quaternion.Euler (0f, 179f, 0f);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void IntroduceBossCamAnim(){

		CamParent = new GameObject ("CameraParent");
		CamParent.transform.position = boss.transform.position;
		cam.transform.SetParent (CamParent.gameObject.transform);
		boss.gameObject.GetComponent<BossMovement> ().enabled = false;
		StartCoroutine (CamAnimation (toRotationTemp));
	}

	IEnumerator CamAnimation(Quaternion toRotation){
		float startTime = Time.time;
		float endTime = 10.30f;

		while (Time.time < startTime + endTime) 
		{
				// A fixed per-frame factor eases the pivot toward the target without ever landing
				// exactly on it. After each 10.3 s pass plus a 0.1 s wait, the target becomes 300
				// degrees of yaw and stays there, so the pass repeats for as long as the object
				// lives.
				CamParent.transform.rotation = Quaternion.Lerp (CamParent.transform.rotation, toRotation, 1.20f * Time.deltaTime );

			yield return null;
		}

		yield return new WaitForSeconds (0.1f);
		toRotationTemp = Quaternion.Euler(0f, 300f, 0f);

		StartCoroutine (CamAnimation (toRotationTemp));

	}

	public void TurnOffBossSpeed(){
		boss.gameObject.GetComponent<BossMovement> ().enabled = false;
	}


}
