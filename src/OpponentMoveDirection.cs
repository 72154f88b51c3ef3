using UnityEngine;

/// <summary>
/// Sideways movement settings for an opponent, read elsewhere.
/// </summary>
public class OpponentMoveDirection : MonoBehaviour {

	public bool GoLeft;
	public bool GoRight;
	/// <summary>
	/// Keep MinRange at or below MaxRange, both in 0 to 13.
	/// </summary>
	[Space]
	[Header("Keep The Range for Selected Direction.")]
	[Range(0,13)]
	public float MinRange;
	[Range(0,13)]
	public float MaxRange;

	public float speed = 1.5f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
