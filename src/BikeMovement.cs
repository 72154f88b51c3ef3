using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ground acceleration in speed bands, plus extra gravity and drag in the air.
/// </summary>
public class BikeMovement : MonoBehaviour
{
    public float accelleration;
    public int topSpeed;
    float brakeStartPoint;
    bool isGrounded;

    Rigidbody playerRig;
    // Start is called before the first frame update
    void Start()
    {
        // Above 100 on z while airborne, the bike is braked.
        brakeStartPoint = 100;
        playerRig = transform.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Jump"))
        {
            print("velocity : " + playerRig.velocity);
            print("isGrounded : " + isGrounded);
        }
        if (isGrounded)
        {
            if (Input.GetButton("Jump"))
            {
                // Each frame under topSpeed starts another coroutine, so several pushes can be
                // pending at once.
                if (playerRig.velocity.z < topSpeed)
                {
                    StartCoroutine(moveForward());
                }
                else
                {
                    
                }
            }
        }
        else
        {
            // Extra downward force each airborne frame makes jumps land sooner than default
            // gravity alone; scaled by the frame's share of a physics step, so that it holds at
            // any frame rate.
            playerRig.AddForce(new Vector3(0f, -30f, 0f) * Time.deltaTime / Time.fixedDeltaTime);

            if (playerRig.velocity.z > brakeStartPoint)
            {
                // An impulse of a tenth of velocity against motion per physics step while airborne
                // above the threshold, scaled the same way.
                playerRig.AddForce(playerRig.velocity * -0.1f * Time.deltaTime / Time.fixedDeltaTime, ForceMode.Impulse);
            }
        }
    }

    IEnumerator moveForward()
    {
        float speed = accelleration * 1f;

        yield return new WaitForSeconds(.1f);

        // Integer division: with topSpeed 40 the bands are below 10 (x4), 10 to 13 (x3) and 13 to
        // 20 (x2).
        if (playerRig.velocity.z < topSpeed / 4)
        {
            playerRig.AddForce(Vector3.forward * speed * 4f, ForceMode.Acceleration);
        }
        else if (playerRig.velocity.z > topSpeed / 4 && playerRig.velocity.z < topSpeed / 3)
        {
            playerRig.AddForce(Vector3.forward * speed * 3f, ForceMode.Acceleration);
        }
        else if (playerRig.velocity.z > topSpeed / 3 && playerRig.velocity.z < topSpeed / 2)
        {
            playerRig.AddForce(Vector3.forward * speed * 2f, ForceMode.Acceleration);
        }
        else if (playerRig.velocity.z >= topSpeed / 2)
        {
            playerRig.AddForce(Vector3.forward * speed * 1f, ForceMode.Acceleration);
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        // isGrounded follows enter and exit of objects tagged "ground".
        if (collision.gameObject.tag == "ground")
        {
            isGrounded = true;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            isGrounded = false;
        }
    }
}
