/*
 * Drives a vehicle prop along straight segments, one active direction flag at a time. Start copies
 * the inspector turn flags into the status flags and picks a take_ flag only when exactly one turn
 * flag is on. Update moves the vehicle along its own facing for each active take_ flag.
 * OnTriggerEnter swaps the flags and heading at tagged colliders, and backward triggers flip a
 * target yaw between 0 and -180 that Update eases toward, with a two-second debounce.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionPropAnim : MonoBehaviour {
    public Transform vehicle;
    public float speed;
    public bool leftTurn;
    public bool rightTurn;
    public bool forwardTurn;
    public bool backwardTurn;

    [SerializeField]
    private bool onLevelSelection;

    [HideInInspector]
    public bool leftStatus;
    [HideInInspector]
    public bool rightStatus;
    [HideInInspector]
    public bool forwardStatus;
    [HideInInspector]
    public bool backwardStatus;

    [HideInInspector]
    public bool take_Left;
    [HideInInspector]
    public bool take_Right;
    [HideInInspector]
    public bool take_Forward;
    [HideInInspector]
    public bool take_Backward;

    /// <summary>
    /// Target yaw for the backward branch; it starts at 0, and each accepted BackwardTrigger flips
    /// it to -180 or back to 0.
    /// </summary>
    float newRotation;

    /// <summary>
    /// Set while a BackwardTrigger is being debounced; resetBackTrigger clears it two seconds
    /// later.
    /// </summary>
    bool back_triggered;

    // Use this for initialization
    void Start()
    {
        if (leftTurn)
        {
            leftStatus = true;

        }
        if (rightTurn)
        {
            rightStatus = true;
        }
        if (forwardTurn)
        {
            forwardStatus = true;
        }
        if (backwardTurn)
        {
            backwardStatus = true;
        }

        // The outer test rejects several two-flag mixes, but the inner chain still needs exactly
        // one status flag on. Any other mix, including none, leaves every take_ flag false, so the
        // vehicle stays still until a trigger sets one.
        if (!(leftStatus && rightStatus && !forwardStatus && !backwardStatus) &&
           !(!leftStatus && rightStatus && forwardStatus && !backwardStatus) &&
           !(leftStatus && !rightStatus && !forwardStatus && backwardStatus) &&
           !(!leftStatus && rightStatus && forwardStatus && !backwardStatus) &&
           !(!leftStatus && !rightStatus && forwardStatus && backwardStatus) &&
           !(!leftStatus && rightStatus && !forwardStatus && backwardStatus ))
        {

            if (leftStatus && !rightStatus && !forwardStatus && !backwardStatus)
            {
                take_Left = true;

            }
            else if (!leftStatus && rightStatus && !forwardStatus && !backwardStatus)
            {
                take_Right = true;

            }
            else if (!leftStatus && !rightStatus && forwardStatus && !backwardStatus)
            {
                take_Forward = true;

            }
            else if (!leftStatus && !rightStatus && !forwardStatus && backwardStatus)
            {
                take_Backward = true;

            }
        }
       

        newRotation = 0;
        back_triggered = false;
    }
	
	// Update is called once per frame
	void Update () {

        // Translate works in local space by default, so at yaw -90 forward is world -x; the
        // heading is reapplied every frame.
        if (take_Left)
        {
            vehicle.eulerAngles = new Vector3(0, -90, 0);
            vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

        }
        if (take_Right)
        {
            vehicle.eulerAngles = new Vector3(0, 90, 0);
            vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

        }
        // Forward keeps whatever heading the last trigger set, for example yaw 90 after a
        // RightTrigger.
        if (take_Forward)
        {
            vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

        }
        if (take_Backward)
        {
            // Slerp clamps t to 1. At 60 fps t is about 0.83, so the yaw reaches newRotation
            // within a few frames; at 50 fps or slower it snaps at once.
            vehicle.localRotation =Quaternion.Slerp(vehicle.localRotation,Quaternion.Euler(new Vector3(0, newRotation, 0)), 50f * Time.deltaTime);

            vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

        }
        // With onLevelSelection the same moves run a second time, so the vehicle covers twice the
        // distance per frame.
        if (onLevelSelection)
        {
            if (take_Left)
            {
                vehicle.eulerAngles = new Vector3(0, -90, 0);
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
            if (take_Right)
            {
                vehicle.eulerAngles = new Vector3(0, 90, 0);
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
            if (take_Forward)
            {
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
            if (take_Backward)
            {
                // A t of 5 clamps to 1, so here the yaw snaps straight to -180 whatever
                // newRotation is.
                vehicle.localRotation = Quaternion.Slerp(vehicle.localRotation, Quaternion.Euler(new Vector3(0, -180, 0)), 5f);

                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }

        }
	}

    void OnTriggerEnter(Collider other)
    {
        // A RightTrigger sets yaw 90 and uses the forward branch, which keeps that heading, to
        // move along world +x.
        if (other.tag == "RightTrigger")
        {
            take_Left = false;
            take_Right = false;
            take_Forward = true;
            take_Backward = false;
            vehicle.eulerAngles = new Vector3(0, 90, 0);
        }
        if (other.tag == "LeftTrigger")
        {
            take_Left = true;
            take_Right = false;
            take_Forward = false;
            take_Backward = false;
            vehicle.eulerAngles = new Vector3(0, -90, 0);
        }
        if (other.tag == "ForwardTrigger")
        {
            print("FORWARD TRIGGER");
            take_Left = false;
            take_Right = false;
            take_Forward =true;
            take_Backward = false;
            vehicle.eulerAngles = new Vector3(0, 0, 0);
        }
        if (other.tag == "BackwardTrigger")
        {
            if (!back_triggered)
            {
                back_triggered = true;
                take_Left = false;
                take_Right = false;
                take_Forward = false;
                take_Backward = true;
                // A yaw within (-1, 1) counts as 0, so the target alternates: 0 becomes -180, and
                // -180, or any other value, becomes 0.
                if (newRotation >-1 && newRotation < 1 )
                {
                    newRotation = -180;
                }
                else
                {
                    newRotation = 0;
                }                
                StartCoroutine(resetBackTrigger());
            }

        }
        // Stop clears every flag, so Update moves nothing until another trigger sets one.
        if (other.tag == "Stop")
        {
            take_Left = false;
            take_Right = false;
            take_Forward = false;
            take_Backward = false;
        }

    }

    /// <summary>
    /// Reopens BackwardTrigger handling two seconds after one was accepted; entries in between are
    /// ignored.
    /// </summary>
    IEnumerator resetBackTrigger()
    {
        yield return new WaitForSeconds(2);
        back_triggered = false;
    }
}
