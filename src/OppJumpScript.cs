using UnityEngine;

/// <summary>
/// Jump settings only, read by other scripts.
/// </summary>
public class OppJumpScript : MonoBehaviour {

	public Transform toPos;
	public float jumpHeight = 60f;
	public float jumpDist = 80f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
