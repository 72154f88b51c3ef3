/*
 * Spins this object about its local X axis every frame by its current local X angle plus one, and
 * stores the player rigidbody's z velocity in tyreSpeed while that rigidbody exists.
 */
using UnityEngine;

public class WheelControl : MonoBehaviour
{
    private float tyreSpeed;

    private void Start()
    {
    }

    private void Update()
    {
        if (MovementController.instance.playerRig != null)
        {
            tyreSpeed = MovementController.instance.playerRig.velocity.z;
        }
        transform.RotateAroundLocal(Vector3.right, transform.localEulerAngles.x + 1f);
    }
}
