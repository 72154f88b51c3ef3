/*
 * Keeps a static reference to the curved-world controller object. In Start, it sets that
 * controller's pivotPoint to CamController's camera and logs an error if the reference is unset.
 */
using UnityEngine;

public class CurvedWorldReferences : MonoBehaviour {

	public static CurvedWorldReferences instance;
	public GameObject curvedWorldController;
	/// <summary>
	/// Set in Awake for CurveWorldTriggers.Start. CamController.instance is also set in Awake, so
	/// it is ready when Start here runs.
	/// </summary>
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		if (curvedWorldController != null) {
			curvedWorldController.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_Controller> ().pivotPoint = CamController.instance.cam.transform;
		} else {
			Debug.LogError ("Please Drag the Reference for 'Curved World GameObject.'");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
