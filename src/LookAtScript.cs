/*
 * Turns this object to face a camera once the game has started. When turnScaling is on, it also
 * eases its local scale by how far Player is from x = 0.
 */
using UnityEngine;

public class LookAtScript : MonoBehaviour {

	public Transform mainCamera;
	public Transform Player;
	public bool turnScaling;
	public bool OnlyLookAt;

	// Use this for initialization
	void Start () {

	    // Otherwise mainCamera must already be set in the inspector.
	    if (OnlyLookAt)
	    {
	        mainCamera = Camera.main.transform;
	    }
	}
	
	// Update is called once per frame
	void Update () {
		
		if (turnScaling && GlobalValues.gameStarted) {
			
			// Between 4 and 8.5 away from centre on either side, the label is stretched; from 8.5
			// on, widened.
			if (Player.transform.position.x < -4 && Player.transform.position.x > -8.5f || Player.transform.position.x > 4 && Player.transform.position.x < 8.5f) {
				
				Vector3 newScale = new Vector3 (0.115f, 0.112f, gameObject.transform.localScale.z);
				// Lerping by 5 × deltaTime closes about 8% of the remaining gap per frame at 60
				// fps, so the scale settles gradually.
				gameObject.transform.localScale =Vector3.Lerp(gameObject.transform.localScale,newScale,5f*Time.deltaTime);

			} else if (Player.transform.position.x <= -8.5f || Player.transform.position.x >= 8.5f) {
                Vector3 newScale = new Vector3(0.15f, 0.12f, gameObject.transform.localScale.z);
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, newScale, 5f * Time.deltaTime);
            } else  {
				
				// Positions within 4 of the centre, including exactly ±4, fall here; only x
				// returns to 0.1, and y keeps whatever value it last eased to.
				Vector3 newScale = new Vector3 (0.1f, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, newScale, 5f * Time.deltaTime);
			}
		}
        
		if (GlobalValues.gameStarted)
			gameObject.transform.LookAt (mainCamera);
	}
}
