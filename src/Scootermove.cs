/*
 * Moves a scooter along straight segments, one take_ flag at a time. Start picks the first flag
 * only when exactly one inspector turn flag is on. Update and OnTriggerEnter act only after
 * SceneViewManager.isplayerReachedFlashPoint turns true, or at any time when onLevelSelection is
 * set. Tagged triggers then set the heading and the single active flag, and Stop halts the
 * scooter.
 */
using UnityEngine;

public class Scootermove : MonoBehaviour {
    public Transform vehicle;
    public float speed;
    public bool leftTurn;
    public bool rightTurn;
    public bool forwardTurn;
    public bool backwardTurn;

    [SerializeField]
    private bool onLevelSelection;

    /// <summary>
    /// Mirrors of the inspector turn flags, set true in Start and never cleared here.
    /// </summary>
    [HideInInspector]
    public bool leftStatus;
    [HideInInspector]
    public bool rightStatus;
    [HideInInspector]
    public bool forwardStatus;
    [HideInInspector]
    public bool backwardStatus;

    /// <summary>
    /// Each trigger leaves at most one of these set; Update handles them independently, so any two
    /// set at once would both move the vehicle.
    /// </summary>
    [HideInInspector]
    public bool take_Left;
    [HideInInspector]
    public bool take_Right;
    [HideInInspector]
    public bool take_Forward;
    [HideInInspector]
    public bool take_Backward;

    // Use this for initialization
    void Start () {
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

        // The inner chain needs exactly one status flag on; any other mix, including none, leaves
        // every take_ flag false.
        if (!(leftStatus && rightStatus && !forwardStatus && !backwardStatus) &&
           !(!leftStatus && rightStatus && forwardStatus && !backwardStatus) &&
           !(leftStatus && !rightStatus && !forwardStatus && backwardStatus) &&
           !(!leftStatus && rightStatus && forwardStatus && !backwardStatus) &&
           !(!leftStatus && !rightStatus && forwardStatus && backwardStatus) &&
           !(!leftStatus && rightStatus && !forwardStatus && backwardStatus))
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
    }
	
	// Update is called once per frame
	void Update () {
        // Until the flash-point flag is true, the flag chosen in Start is kept but nothing moves.
        if (SceneViewManager.isplayerReachedFlashPoint)
        {
            if (take_Left)
            {
                // Translate works in local space, so yaw -90 sends it along world -x and yaw 90
                // along +x; the yaw is reapplied every frame.
                vehicle.eulerAngles = new Vector3(0, -90, 0);
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
            if (take_Right)
            {
                vehicle.eulerAngles = new Vector3(0, 90, 0);
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
            // Forward keeps the heading set by the last trigger, for example yaw 90 after a
            // RightTrigger.
            if (take_Forward)
            {
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
            if (take_Backward)
            {
                // Yaw -180 points local forward along world -z.
                vehicle.eulerAngles = new Vector3(0, -180, 0);
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }
        }
        // If the flash-point flag and onLevelSelection are both true, each active move runs twice
        // in a frame.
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
                vehicle.eulerAngles = new Vector3(0, -180, 0);
                vehicle.Translate(Vector3.forward * Time.deltaTime * speed);

            }

        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "RightTrigger")
        {
            // A trigger hit before the flash point, outside level selection, is ignored, so the
            // flags from Start stay in force.
            if (SceneViewManager.isplayerReachedFlashPoint || onLevelSelection)
            {
                take_Left = false;
                take_Right = false;
                take_Forward = true;
                take_Backward = false;
                vehicle.eulerAngles = new Vector3(0, 90, 0);
            }
        }
        if (other.tag == "LeftTrigger")
        {
            if (SceneViewManager.isplayerReachedFlashPoint || onLevelSelection)
            {
                take_Left = true;
                take_Right = false;
                take_Forward = false;
                take_Backward = false;
                vehicle.eulerAngles = new Vector3(0, -90, 0);
            }
        }
        if (other.tag == "ForwardTrigger")
        {
            if (SceneViewManager.isplayerReachedFlashPoint || onLevelSelection)
            {
                take_Left = false;
                take_Right = false;
                take_Forward = true;
                take_Backward = false;
                vehicle.eulerAngles = new Vector3(0, 0, 0);
            }
        }
        if (other.tag == "BackwardTrigger")
        {
            if (SceneViewManager.isplayerReachedFlashPoint || onLevelSelection)
            {
                take_Left = false;
                take_Right = false;
                take_Forward = false;
                take_Backward = true;
                // Yaw 180 is the same heading as the -180 that Update then applies each frame.
                vehicle.eulerAngles = new Vector3(0, 180, 0);

            }
        }
        // Stop clears all four flags; Update then moves nothing until another gated trigger fires.
        if (other.tag == "Stop")
        {
            if (SceneViewManager.isplayerReachedFlashPoint || onLevelSelection)
            {
                take_Left = false;
                take_Right = false;
                take_Forward = false;
                take_Backward = false;
            }
        }
    }
}
