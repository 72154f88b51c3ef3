using UnityEngine;

/// <summary>
/// Static flags for audio, started and paused state, kept for the whole session rather than per
/// instance.
/// </summary>
public class GlobalValues : MonoBehaviour 
{
	public static bool isMusic = true;
	public static bool isSound = true;
	
	public static bool gameStarted;
	
	public static bool isPaused;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
