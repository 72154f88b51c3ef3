using UnityEngine;

/// <summary>
/// Move target and speed only, read by other scripts.
/// </summary>
public class OppMoveUpLerp : MonoBehaviour {

	public Transform toPos;
	public float moveToSpeed = 2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
