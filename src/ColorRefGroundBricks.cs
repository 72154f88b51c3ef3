using UnityEngine;

/// <summary>
/// Singleton holding brick colours read by other scripts.
/// </summary>
public class ColorRefGroundBricks : MonoBehaviour {

	public static ColorRefGroundBricks instance;
	public Color brickColor = Color.yellow;
	public Color brickResetColor = Color.cyan;

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
