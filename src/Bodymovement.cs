/*
 * In LateUpdate, leans the object toward a fixed roll pose according to the sign of the player
 * rigidbody's sideways velocity, using two-second iTween rotations. It eases back upright over 1.5
 * seconds when sideways speed is near zero. All of this happens only while MovementController
 * reports grounded; otherwise the tweens on this object are stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bodymovement : MonoBehaviour
{
    public Rigidbody player;
    public float tiltAmount = 20;

    Vector3 right;
    Vector3 left;
    Vector3 stablePoint;

    bool goLeftFlag, goRightFlag;

    private void Start()
    {
        right = new Vector3(-tiltAmount, -90, 0);
        left = new Vector3(tiltAmount, -90, 0);
        stablePoint = new Vector3(0, -90, 0);
        goLeftFlag = goRightFlag = false;
    }

    void LateUpdate()
    {
        if (MovementController.instance.isGrounded)
        {
            if (player != null)
            {
                // With a threshold of 0.001, almost any sideways drift starts a lean, unlike the
                // wider dead zone in BikeBodyMovement.
                if (player.velocity.x > 0.001f)
                {
                    goLeft();
                }
                else if (player.velocity.x < -0.001f)
                {
                    goRight();
                }
                else
                {
                    StartCoroutine(stabelize());
                }
            }
        }
        else
        {
            iTween.Stop(this.gameObject);
        }
    }

    void goLeft()
    {
        iTween.RotateTo(this.gameObject, left, 2f);
    }

    void goRight()
    {
        iTween.RotateTo(this.gameObject, right, 2f);
    }

    IEnumerator stabelize()
    {
        yield return new WaitForSeconds(0);
        if (MovementController.instance.isGrounded)
        {
            iTween.RotateTo(this.gameObject, stablePoint, 1.5f);
        }
    }
}
