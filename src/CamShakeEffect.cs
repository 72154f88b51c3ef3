/*
 * Rocks a camera back and forth once the player enters this trigger, with a swing that narrows
 * toward zero. The left and right coroutines each run 0.2 s and start each other. Each moves the
 * camera's local x toward the current angle value and rotates it about x to that angle.
 */
using UnityEngine;
using System.Collections;

public class CamShakeEffect : MonoBehaviour {

	public GameObject cam;
	private bool shakeFlag;
	private bool LerpFlag;
	private bool shakeAnimAchieved;
	private int shakeCycles;
	private float LeftRotateAngle; 
	private float RightRotateAngle; 
	public float time = 0.4f;

	// Use this for initialization
	void Start () {
		shakeFlag = false;
		LerpFlag = true;
		shakeAnimAchieved = false;
		// time sets both the starting swing in degrees and the local x offset, which is ±0.4 by
		// default.
		LeftRotateAngle = -time; 
		RightRotateAngle = time; 
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider hit){
		if(hit.gameObject.tag == "Player" && shakeFlag == false && this.gameObject.tag == "CameraShake")
		{
			shakeFlag = true;
			StartCoroutine (ShakeCameraCoroutine ());

		}
	}

	void CameraShakeEffect(){

		iTween.ShakePosition(cam, iTween.Hash("amount",new Vector3(1f, 0.1f, 0f),"time",0.6f));  
		cam.transform.localPosition = Vector3.zero;

	}

	IEnumerator ShakeCameraCoroutine(){
		// shakeCycles is raised only after the right pass has already started this coroutine. So
		// the first narrowing by 0.05 happens on the third left pass.
		if(shakeCycles > 0)
		{
			LeftRotateAngle += 0.05f;
			RightRotateAngle -= 0.05f;

		}

		// Once the narrowing carries either angle past zero, both angles are zeroed and
		// StopAllCoroutines is called. shakeAnimAchieved then keeps shakeCycles from rising
		// further.
		if(LeftRotateAngle > 0 || RightRotateAngle < 0)
		{
			LeftRotateAngle = 0;
			RightRotateAngle = 0;

			StopAllCoroutines ();
			shakeAnimAchieved = true;
		}

		float startTime = Time.time;
		float endTime = 0.2f;
		Vector3 toPos = new Vector3 (LeftRotateAngle, 0f, 0f);

		while (Time.time < startTime + endTime) 
		{
			cam.transform.localPosition = Vector3.Lerp (cam.transform.localPosition , toPos, 2 * Time.deltaTime);
			cam.transform.localRotation = Quaternion.Lerp (Quaternion.Euler (transform.localEulerAngles.x, 0f, 0f), Quaternion.Euler (LeftRotateAngle, 0f, 0f), (Time.time - startTime) / endTime);

			yield return null;
		
		}


		StartCoroutine (ShakeCameraRightCoroutine());
	}

	IEnumerator ShakeCameraRightCoroutine(){
		float startTime = Time.time;
		float endTime = 0.2f;
		Vector3 toPos = new Vector3 (RightRotateAngle, 0f, 0f);

		while (Time.time < startTime + endTime) 
		{
			
			cam.transform.localPosition = Vector3.Lerp (cam.transform.localPosition , toPos, 2 * Time.deltaTime);
			cam.transform.localRotation = Quaternion.Lerp (Quaternion.Euler (transform.localEulerAngles.x, 0f, 0f), Quaternion.Euler (RightRotateAngle, 0f, 0f), (Time.time - startTime) / endTime);

			yield return null;
		}


		StartCoroutine (ShakeCameraCoroutine());

		if(!shakeAnimAchieved)
		{
			shakeCycles++;
		}

	}
}
