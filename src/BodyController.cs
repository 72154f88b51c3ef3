/*
 * Drives wheelies and stoppies by rotating rear and front pivot transforms while the arrow keys
 * are held, and uses iTween to bounce or ease each pivot back to level once its key is released.
 * It reads MovementController's grounded flag and the static CharacterCollision hit flag. On a hit
 * it records the rigidbody velocity, swaps the character for a dummy that is thrown with that
 * velocity, and hands the bike over to its own physics. From then on bikeOn stays false and keys
 * are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BodyController : MonoBehaviour
{
    public static BodyController instance;
    //zero Point
    Vector3 zeroPoint;
    Quaternion stableRot;

    bool doingWheelie;
    bool doingStoppie;

    //fliplimiter
    float frontFlipLimiter;
    float backFlipLimiter;

    //hittedBike
    [HideInInspector]
    public bool charHit;
    Vector3 hitForce;

    public GameObject character;
    public GameObject dummy;
    public GameObject bike;

    public Transform frontPivot, rearPivot;
    private Rigidbody movingRig;
    public float rotateSpeed = 2;


    bool bikeOn;

    /// <summary>
    /// Scales how fast backFlip turns the rear pivot. It is one fortieth of forward speed, for
    /// example 0.5 at 20 units per second.
    /// </summary>
    float forwardVel;

    bool recorded;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        zeroPoint = new Vector3(0, 0, 0);
        stableRot.eulerAngles = zeroPoint;
        bikeOn = true;
        charHit = false;
        recorded = false;
        movingRig=transform.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        //calculate flip limiters
        if (movingRig != null)
        {
            // frontFlipLimiter follows forward speed only while that speed is between 0 and 10,
            // and keeps its last value outside that range. backFlipLimiter follows speeds between
            // -10 and 0 in the same way.
            if (movingRig.velocity.z < 10)
            {
                if (movingRig.velocity.z >= 0)
                {
                    frontFlipLimiter = movingRig.velocity.z;
                }
            }
            if (movingRig.velocity.z > -10)
            {
                if (movingRig.velocity.z <= 0)
                {
                    backFlipLimiter = movingRig.velocity.z;
                }
            }
        }
       

        if (bikeOn)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                //stop RearPivotTween
                iTween.Stop(rearPivot.gameObject);

                backFlip(rotateSpeed);
                doingWheelie = true;
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                doingWheelie = false;
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                //stop FrontPivotTween
                iTween.Stop(frontPivot.gameObject);

                frontFlip(rotateSpeed);
                doingStoppie = true;
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                doingStoppie = false;
            }

            // An x reading above 280 is a backward tilt seen through the 0 to 360 wrap, for
            // example -30 reads as 330. While the key is up, a stabiliser coroutine starts every
            // frame the pivot stays in that range.
            if (rearPivot.localEulerAngles.x > 280)
            {
                {
                    if (!doingWheelie)
                        StartCoroutine(backFlipStablizer());
                    else
                    {
                    }
                }
            }
            // A front pivot x strictly between 0 and 85 degrees counts as tilted forward.
            if (frontPivot.localEulerAngles.x < 85)
            {
                if (frontPivot.localEulerAngles.x > 0)
                {
                    if (!doingStoppie)
                        StartCoroutine(frontFlipStablizer());
                    else
                    {
                    }
                }
            }

            if (CharacterCollision.isCharacterHit == true)
            {
                charHit = true;
            }
            if (charHit)
            {
                getHitForce();
                killCharacter();
            }
        }
    }

    public void backFlip(float flipSpeed)
    {
        // forwardVel is only recomputed while it is below 1, so it stops rising at about 40 units
        // per second of forward speed. It drops to zero again once speed falls to 0.1 or less.
        if (forwardVel < 1)
        {
            forwardVel = movingRig.velocity.z / 40f;
        }
        if (movingRig.velocity.z <= 0.1f)
        {
            forwardVel = 0;
        }
        // When the front pivot is level or wrapped above 260, the rear pivot turns by -flipSpeed
        // times forwardVel. For example, flipSpeed 2 and forwardVel 0.5 give -1 degree this frame.
        // Otherwise the front pivot is turned back first.
        if (frontPivot.localEulerAngles.x <= 0 || frontPivot.localEulerAngles.x > 260)
        {
            {
                float rearPos = (flipSpeed * -1 * forwardVel);
                rearPivot.Rotate(new Vector3(rearPos - this.transform.localRotation.z,0, 0));
                if (rearPos <= 0)
                {
                    return;
                }
            }
        }
        else
        {
            frontPivot.Rotate(new Vector3((-1 * flipSpeed) - (this.transform.localRotation.z),0, 0));
        }
    }

    public void frontFlip(float flipSpeed)
    {
        // Mirrors backFlip. While the rear pivot is not tilted back, the front pivot tips forward,
        // but only in the air. Otherwise the rear pivot is rotated toward level first.
        if (rearPivot.localEulerAngles.x >= 0 && rearPivot.localEulerAngles.x < 260)
        {
            if (!MovementController.instance.isGrounded)
            {
                frontPivot.Rotate(new Vector3((1 * flipSpeed) - (this.transform.localRotation.z), 0,0));
            }
        }
        else
        {
            rearPivot.Rotate(new Vector3((1 * flipSpeed) - (this.transform.localRotation.z), 0, 0));
        }
    }

    IEnumerator frontFlipStablizer()
    {
        yield return new WaitForSeconds(.1f);
        if (MovementController.instance.isGrounded)
        {
            // On the ground the pivot returns to local x 0 over 1.5 seconds with a bounce ease. In
            // the air it returns linearly.
            iTween.RotateTo(frontPivot.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1.5f, "easetype", "easeOutBounce"));
        }
        else
        {
            iTween.RotateTo(frontPivot.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1.5f, "easetype", "linear"));
        }
    }

    IEnumerator backFlipStablizer()
    {
        yield return new WaitForSeconds(.1f);
        if (MovementController.instance.isGrounded)
        {
            iTween.RotateTo(rearPivot.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1.5f, "easetype", "easeOutBounce"));
        }
        else
        {
            iTween.RotateTo(rearPivot.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1.5f, "easetype", "linear"));
        }
    }

    void getHitForce()
    {
        // recorded makes only the velocity at the first hit count, so later calls keep that value.
        if (recorded)
        {
            return;
        }
        hitForce = movingRig.velocity;
        recorded = true;
    }

    void killCharacter()
    {
        // getHitForce must run before this, because killEffect reads hitForce. Both hit flags are
        // cleared so the static flag does not trigger again.
        character.SetActive(false);
        dummy.SetActive(true);
        killEffect();
        bikeOn = false;
        CharacterCollision.isCharacterHit = false;
        charHit = false;
    }

    void killEffect()
    {
        // The impulse is five times the recorded velocity, so (0,0,20) becomes (0,0,100) on the
        // dummy's first child rigidbody. The rider's movement, sphere collider and rigidbody are
        // then replaced by the bike's mesh collider and a fresh rigidbody.
        dummy.GetComponentInChildren<Rigidbody>().AddForce(hitForce * 5f, ForceMode.Impulse);
        transform.GetComponent<MovementController>().enabled=false;
        bike.GetComponent<MeshCollider>().enabled = true;
        transform.GetComponent<SphereCollider>().enabled = false;
        Destroy(this.GetComponent<Rigidbody>());
        bike.AddComponent<Rigidbody>();
    }
}
