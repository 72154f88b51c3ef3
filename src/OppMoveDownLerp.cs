using UnityEngine;

/// <summary>
/// Holds a move target; the latest Awake owns the static instance.
/// </summary>
public class OppMoveDownLerp : MonoBehaviour {


	public static OppMoveDownLerp instance;
	public Transform toPos;
	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
