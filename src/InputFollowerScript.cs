/*
 * Moves this CharacterController sideways from the horizontal axis each frame, faster while
 * airborne, then calls MovementController's moveonTouch.
 */
using UnityEngine;

public class InputFollowerScript : MonoBehaviour
{
    private CharacterController pointerControl;
    private float pointerSpeed;

    void Start()
    {
        pointerSpeed = 20.0f;
        pointerControl = transform.GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Replaces Start's 20 every frame with 15 grounded or 25 airborne, in units per second for
        // SimpleMove.
        if (MovementController.instance.isGrounded) {
            pointerSpeed = 15.0f;
        }
        else {
            pointerSpeed = 25.0f;
        }

        float pointerMoveX = pointerSpeed * Input.GetAxis("Horizontal");
        pointerControl.SimpleMove(Vector3.right * pointerMoveX);
        MovementController.instance.moveonTouch();
    }
}
