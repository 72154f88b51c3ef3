using UnityEngine;

public class CheckColliderSizeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a BoxCollider on this object.
		Debug.Log("Road Size : "+this.gameObject.GetComponent<BoxCollider>().bounds.size);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
