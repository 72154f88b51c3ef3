using UnityEngine;

/// <summary>
/// Keeps this object's x and y and follows MovementController.instance along z each frame.
/// </summary>
public class LightFollow : MonoBehaviour
{
    Transform player;
	// Use this for initialization
	void Start ()
    {
        // Needs MovementController.instance to be set before this Start runs.
        player = MovementController.instance.transform;
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z);
    }
}
