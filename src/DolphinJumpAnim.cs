/*
 * Makes a dolphin leap along a curved arc the first time the player enters this trigger. The
 * trigger starts a zero-delay coroutine that fixes start, peak and landing points from the
 * dolphin's current position and raises jumpNow. Update then advances countT and places the
 * dolphin on the arc until countT reaches 1. The two direction flags choose a leftward or
 * rightward landing and the facing angles.
 */
using System.Collections;
using UnityEngine;

public class DolphinJumpAnim : MonoBehaviour
{
    public float jumpHeight = 140f;
    public float jumpDist = 80f;
    public Transform dolphin;

    Vector3 startPoint;
    Vector3 highPoint;
    Vector3 landingPoint;

    bool jumpFlag;
    bool jumpNow;
    float countT;

    public bool clockWiseDirection;
    public bool antiClockWiseDirection;
    // Use this for initialization
    void Start()
    {
        jumpFlag = false;
        jumpNow = false;
    }

    // Update is called once per frame
    void Update()
    {

        // countT grows by 0.47 per second, so a jump takes about 2.1 seconds. Lerping between two
        // lerps at the same t traces a quadratic Bezier curve from startPoint, pulled toward
        // highPoint, to landingPoint.
        if (jumpNow && antiClockWiseDirection && countT < 1)
        {
            countT += 0.47f * Time.deltaTime;

            Vector3 startPoint1 = Vector3.Lerp(startPoint, highPoint, countT);
            Quaternion startRot1 = Quaternion.Lerp(Quaternion.Euler(-30f, 250f, 0f), Quaternion.Euler(-60f, 250f, 0f), countT);
            Vector3 endPoint1 = Vector3.Lerp(highPoint, landingPoint, countT);
            Quaternion endRot1 = Quaternion.Lerp(dolphin.transform.localRotation, Quaternion.Euler(60f, 250f, 0f), countT);

            dolphin.transform.position = Vector3.Lerp(startPoint1, endPoint1, countT);
            dolphin.transform.localRotation = Quaternion.Lerp(startRot1, endRot1, countT);
        }

        if (jumpNow && clockWiseDirection && countT < 1)
        {
            countT += 0.47f * Time.deltaTime;

            Vector3 startPoint1 = Vector3.Lerp(startPoint, highPoint, countT);
            Quaternion startRot1 = Quaternion.Lerp(Quaternion.Euler(-30f, 95f, 0f), Quaternion.Euler(-60f, 95f, 0f), countT);
            // In this direction the landing height is forced to -40 every frame, replacing the y
            // set in delayJumpClockWise.
            landingPoint = new Vector3(landingPoint.x, -40f, landingPoint.z);
            Vector3 endPoint1 = Vector3.Lerp(highPoint, landingPoint, countT);
            Quaternion endRot1 = Quaternion.Lerp(dolphin.transform.localRotation, Quaternion.Euler(60f, 95f, 0f), countT);

            dolphin.transform.position = Vector3.Lerp(startPoint1, endPoint1, countT);
            dolphin.transform.localRotation = Quaternion.Lerp(startRot1, endRot1, countT);
        }
    }

    IEnumerator delayJumpClockWise(float jumpDelay)
    {
        yield return new WaitForSeconds(jumpDelay);
        startPoint = dolphin.transform.position;
        landingPoint = startPoint + new Vector3(124, startPoint.y, jumpDist);
        highPoint = new Vector3(startPoint.x, startPoint.y + jumpHeight, (startPoint.z + ((landingPoint.z - startPoint.z) * 0.5f)));
        jumpNow = true;
    }

    IEnumerator delayJump(float jumpDelay)
    {
        yield return new WaitForSeconds(jumpDelay);
        startPoint = dolphin.transform.position;
        // Example with defaults: a start of (0, 10, 0) gives a landing of (-124, 20, 80), because
        // y adds startPoint.y again. The peak is (0, 150, 40): start x, 140 higher, halfway in z.
        landingPoint = startPoint + new Vector3(-124, startPoint.y, jumpDist);
        highPoint = new Vector3(startPoint.x, startPoint.y + jumpHeight, (startPoint.z + ((landingPoint.z - startPoint.z) * 0.5f)));
        jumpNow = true;
    }
    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && jumpFlag == false)
        {
            // jumpFlag is set before the jump starts, so later entries are ignored for as long as
            // it stays set.
            jumpFlag = true;
            if (antiClockWiseDirection)
            {
                StartCoroutine(delayJump(0f));
            }
            if (clockWiseDirection)
            {
                StartCoroutine(delayJumpClockWise(0f));
            }
        }
    }
}
