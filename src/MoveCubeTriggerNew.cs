/*
 * Tweens droppingCube with iTween the first time a Player-tagged collider enters this trigger. On
 * a CameraShake-tagged object it also shakes the camera after a delay if the player is grounded.
 * Without newArrangement the cube moves to world coordinates, and each set range replaces that
 * axis. With newArrangement the ranges are added to its local position, with optional ping-pong.
 * ResetOnCrash stops the tween and restores the start position so the trigger can fire again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveCubeTriggerNew : MonoBehaviour {

    public Transform droppingCube;
    Vector3 oldPosition;

    bool didMoved;

    public bool newArrangement;
    public iTween.EaseType effectType;
    public bool usePingPong;

    bool isStartTweening;
    /// <summary>
    /// -999 marks an axis as unset. With xRange 5 and the others -999, a cube at (1,2,3) moves to
    /// (5,2,3), or with newArrangement by local +(5,0,0).
    /// </summary>
    public float xRange = -999;
    public float yRange = -999;
    public float zRange = -999;
    public float fallingTime = 1f;
    bool shakeFlag;
    public float camShakeDelay = 0.8f;

    // Use this for initialization
    void Start()
    {
        // Captured once at Start; ResetOnCrash returns the cube here.
        oldPosition =droppingCube.position;
        shakeFlag = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // isStartTweening lets only one tween start until ResetOnCrash clears it.
        if (other.tag == "Player" && !isStartTweening)
        {
            isStartTweening = true;

            float xPoss = droppingCube.position.x;
            float yPoss = droppingCube.position.y;
            float zPoss = droppingCube.position.z;

            if(xRange != -999)
            {
                xPoss = xRange;
            }
            if(yRange != -999)
            {
                yPoss = yRange;
            }
            if(zRange != -999)
            {
                zPoss = zRange;
            }

            // With newArrangement set the ranges are local offsets added to the current local
            // position, not absolute targets; an unset axis adds nothing.
            if (newArrangement )
            {
                Vector3 offset = new Vector3(xRange != -999 ? xRange : 0, yRange != -999 ? yRange : 0, zRange != -999 ? zRange : 0);
                if (usePingPong)
                {
                   
                    iTween.MoveTo(droppingCube.gameObject, iTween.Hash("position", droppingCube.localPosition + offset, "easeType", effectType, "time", fallingTime, "isLocal", true, "loopType", iTween.LoopType.pingPong));

                }
                else
                {                   
                    iTween.MoveTo(droppingCube.gameObject, iTween.Hash("position", droppingCube.localPosition + offset, "easeType", effectType, "time", fallingTime, "isLocal", true));
                }
            }
            else
            {             
                // Uses the values computed above, so unset axes keep the cube's current
                // coordinate.
                iTween.MoveTo(droppingCube.gameObject, iTween.Hash("x", xPoss, "y", yPoss, "z", zPoss, "time", fallingTime));
            }
        }

        // shakeFlag is never cleared here, so each object shakes the camera at most once.
        if (other.tag =="Player" && !shakeFlag && gameObject.tag == "CameraShake")
        {

            shakeFlag = true;
            StartCoroutine(ShakeCameraAfter(camShakeDelay));
        }
    }

    
    /// <summary>
    /// Clearing isStartTweening lets the next Player entry start a new tween from the restored
    /// position.
    /// </summary>
    void ResetOnCrash()
    {
        isStartTweening = false;
        iTween.Stop(droppingCube.gameObject);
        droppingCube.position = oldPosition;
    }
    IEnumerator ShakeCameraAfter(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // The grounded check runs when the delay ends, not when the trigger fired.
        if (MovementController.instance.isGrounded)
        {
            CamController.instance.shakeCamOnHit();
        }
    }

    void OnDestroy()
    {

    }

}
