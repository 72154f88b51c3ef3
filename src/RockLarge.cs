using UnityEngine;

public class RockLarge : MonoBehaviour {

	public Camera mainCamera;
	public GameObject particle;
	public GameObject rock_Large;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each frame the camera turns toward the rock.
		mainCamera.transform.LookAt (rock_Large.transform.position);
	}
}
