/*
 * Leans the bike body and steers its front tyre and handle with iTween tweens, based on the
 * sideways velocity of the player rigidbody, but only while MovementController reports the bike
 * grounded. Positive x velocity tweens to the left pose and negative x velocity to the right pose.
 * Near-zero sideways speed eases all three parts back to rest, and leaving the ground stops the
 * tweens on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BikeBodyMovement : MonoBehaviour
{
    public Rigidbody player;
    public float tiltAmount = 20;

    public GameObject frontTyre;
    public GameObject frontHandle;

    Vector3 right;
    Vector3 left;
    Vector3 stablePoint;
    private Vector3 handle;
    private Vector3 frontWheel;
    private Vector3 handleStablePoint;

    private void Start()
    {
        // The targets are absolute Euler angles. The -90 yaw is kept in all three body poses and
        // only x changes, so tiltAmount 20 gives (-20,-90,0) for right and (20,-90,0) for left.
        right = new Vector3(-tiltAmount, -90, 0);
        left = new Vector3(tiltAmount, -90, 0);

        handle = new Vector3(0, tiltAmount, 0);
        frontWheel = new Vector3(0, tiltAmount, 0);

        stablePoint = new Vector3(0, -90, 0);
        handleStablePoint = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (MovementController.instance.isGrounded && player != null)
        {
            // The 0.5 dead zone keeps slight sideways drift from starting a lean. Inside it, a new
            // stabelize coroutine is started every frame.
            if (player.velocity.x > 0.5f)
            {
                goLeft();
            }
            else if (player.velocity.x < -0.5f)
            {
                goRight();
            }
            else
            {
                StartCoroutine(stabelize());
            }
        }
        else
        {
            iTween.Stop(this.gameObject);
        }
    }

    void goLeft()
    {
        iTween.RotateTo(this.gameObject, left, 0.5f);
        iTween.RotateTo(frontTyre, frontWheel, 0.5f);
        iTween.RotateTo(frontHandle, handle, 0.5f);
    }

    void  goRight()
    {
        iTween.RotateTo(this.gameObject, right, 0.5f);
        // Negating the vectors mirrors the steer, so goRight turns the tyre and handle to y =
        // -tiltAmount.
        iTween.RotateTo(frontTyre, -frontWheel, 0.5f);
        iTween.RotateTo(frontHandle, -handle, 0.5f);
    }

    IEnumerator stabelize()
    {
        yield return new WaitForSeconds(0);
        if (MovementController.instance.isGrounded)
        {
            iTween.RotateTo(this.gameObject, stablePoint, 1f);
            iTween.RotateTo(frontTyre, handleStablePoint, 1f);
            iTween.RotateTo(frontHandle, handleStablePoint, 1f);
        }
    }
}
