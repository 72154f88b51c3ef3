/*
 * Tilts this object around Z with iTween to follow the player's sideways velocity while grounded.
 * An x velocity above 0.5 rotates to left (-tiltAmount), and one below -0.5 rotates to right
 * (+tiltAmount), each over 0.5 seconds. Values in between start a one-second return to level. When
 * the player is airborne or unassigned, all tweens on the object stop.
 */
using System.Collections;
using UnityEngine;

public class bodyController2 : MonoBehaviour
{
    public Rigidbody player;

    private Vector3 right;

    private Vector3 left;

    private Vector3 stablePoint;

    public float tiltAmount = 20f;

    private void Start()
    {
        // Built once from tiltAmount, so later changes to tiltAmount do not change the tilt.
        right = new Vector3(0f, 0f, tiltAmount);
        left = new Vector3(0f, 0f, 0f - tiltAmount);
        stablePoint = new Vector3(0f, 0f, 0f);
    }

    private void Update()
    {
        if (MovementController.instance.isGrounded && (player != null))
        {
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
            iTween.Stop(gameObject);
        }
    }

    private void goLeft()
    {
        iTween.RotateTo(gameObject, left, 0.5f);
    }

    private void goRight()
    {
        iTween.RotateTo(gameObject, right, 0.5f);
    }

    private IEnumerator stabelize()
    {
        yield return new WaitForSeconds(0f);
        if (MovementController.instance.isGrounded)
        {
            iTween.RotateTo(gameObject, stablePoint, 1f);
        }
    }
}
