using UnityEngine;

/// <summary>
/// Holds the road the race starts on and a static started flag shared across scenes.
/// </summary>
public class GameplayOn : MonoBehaviour {

	public Transform roadToStart;

	public static bool gameStarted;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
