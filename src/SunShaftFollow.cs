/*
 * Keeps its own X and eases each frame toward a point upDistanceFactor above and
 * forwardDistanceFactor ahead of camHolder until the level is complete, and stays active only
 * while the game is neither over nor complete.
 */
using UnityEngine;

public class SunShaftFollow : MonoBehaviour {

	[SerializeField] private Transform camHolder;
	[SerializeField] private float upDistanceFactor = 16f, forwardDistanceFactor = 40f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!MovementController.instance.isLevelComplete) 
		{
			Vector3 toPos = new Vector3(transform.position.x, camHolder.position.y + upDistanceFactor, camHolder.position.z + forwardDistanceFactor);

			transform.position = Vector3.Lerp(transform.position, toPos, 3f * Time.deltaTime);
		}
		
		if (!GameManager.instance.gameOverFlag && !MovementController.instance.isLevelComplete) 
		{
			this.gameObject.SetActive(true);
		} 
		else 
		{
			// Once inactive, Update no longer runs, so the object cannot reactivate itself.
			this.gameObject.SetActive(false);
		}
	}
}
