/*
 * Drives the rigidbody back and forth along world x between about -12 and 12, starting half a
 * second after Start, while easing the help hand toward matching local x ends. The leftAllowed
 * flag is the phase: the bike moves left until it passes -12, then right until it reaches 12,
 * where a short coroutine re-enables the left phase.
 */
using UnityEngine;
using System.Collections;

public class AutomatedBikeMovementScript : MonoBehaviour {

    public static AutomatedBikeMovementScript instance;
	
	public Transform helpHand;

        Rigidbody playerRig;

        bool leftAllowed;
        bool rightAllowed;
        /// <summary>
        /// These are target x velocities; y and z of the current velocity are kept, so vertical and
        /// forward motion are untouched.
        /// </summary>
        float negX_Velocity = -15;
        float posX_Velocity = 15;

        /// <summary>
        /// Local x positions the help hand eases toward while the bike heads left or right.
        /// </summary>
        float negX_end = -260;
        float posX_end = +265;


        bool move;

        int moveFrame = 1; 

        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            playerRig = GetComponent<Rigidbody>();

            leftAllowed = true;
            rightAllowed = true;

            move = false;
            StartCoroutine(startMoving());
        }


        void Update () {

            if (move)
            {
                AutomateMovement(moveFrame);
                moveFrame++;
            }
        }

        IEnumerator startMoving()
        {
                yield return new WaitForSeconds(0.5f);
                move = true;
        }

        void AutomateMovement(int frame)
        {
            if (transform.position.x > -12f && leftAllowed)
            {
                //goLeft
                moveLeft();
            }
            else
            {
            // Clearing the flag locks in the right phase, so the left branch stays off even after
            // x climbs back above -12, until allowLeft sets it again.
            leftAllowed = false;

                    // At x of 12 or more no velocity is set, so the bike keeps its last velocity,
                    // and every such frame starts another 0.1 second delay before leftAllowed
                    // turns true.
                    if (transform.position.x < 12 && rightAllowed)
                    {
                        //goRight
                        moveRight();

                    }
                else
                    StartCoroutine( allowLeft(0.1f));

            }
        }

     IEnumerator allowLeft(float delay)
    {
        yield return new WaitForSeconds(delay);
        leftAllowed = true;        
    }


    IEnumerator allowRight(float delay)
    {
        yield return new WaitForSeconds(delay);
        rightAllowed = true;        
    }

    void moveLeft()
        {
            // Lerp clamps t to 0..1, so at 60 fps (deltaTime times 60 is 1) x snaps straight to
            // -15, while at 120 fps it closes half the gap each frame.
            playerRig.velocity = Vector3.Lerp(playerRig.velocity, new Vector3(negX_Velocity, playerRig.velocity.y, playerRig.velocity.z), Time.deltaTime*60);

            // The hand covers only deltaTime of the remaining distance per frame, about 1/60 at 60
            // fps, so it trails behind.
            helpHand.localPosition = Vector3.Lerp(helpHand.localPosition, new Vector3(negX_end, helpHand.localPosition.y, helpHand.localPosition.z), Time.deltaTime);

        }


        void moveRight()
        {
            playerRig.velocity = Vector3.Lerp(playerRig.velocity, new Vector3(posX_Velocity, playerRig.velocity.y, playerRig.velocity.z), Time.deltaTime*60);

            helpHand.localPosition = Vector3.Lerp(helpHand.localPosition, new Vector3(posX_end, helpHand.localPosition.y, helpHand.localPosition.z), Time.deltaTime);


        }

       



}
