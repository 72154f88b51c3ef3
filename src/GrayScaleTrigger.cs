using UnityEngine;

/// <summary>
/// The mask 253 combined with the TransparentFX bit is only computed; the saved cullingMask allows
/// a later restore.
/// </summary>
public class GrayScaleTrigger : MonoBehaviour {

	GameObject cam;
	Camera cameraComp;
	int oldMask;
	LayerMask BossFocusAnimLayerMask;
	bool triggerFlag;
	Transform boss;

	// Use this for initialization
	void Start () {

		cam = CamController.instance.gameObject;
		cameraComp = cam.GetComponent<Camera> ();
		triggerFlag = false;
		oldMask = cameraComp.cullingMask; 
		BossFocusAnimLayerMask = (253 | (1 << LayerMask.NameToLayer ("TransparentFX")));

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
