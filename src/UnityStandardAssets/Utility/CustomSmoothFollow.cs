/*
 * Moves a follow camera behind a target each LateUpdate, with damped yaw and height, an x taken
 * from XPos, and an optional look-at. Update sets XPos and the lens first: normal mode tracks the
 * bike at a fixed lens, while side view, entered through changeFOV, eases to a requested lens.
 * Either mode can run on scaled or unscaled time. switchTarget swaps the followed transform and
 * keeps the previous one in savedTarget.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class CustomSmoothFollow : MonoBehaviour
    {
        [SerializeField] public Transform bike;
        /// <summary>
        /// Range only limits the inspector slider; Update writes values outside it, such as 8 for a
        /// bike at x 10.
        /// </summary>
        [Range(-5f, 5f)]
        public float XPos;
        [SerializeField] public Transform target;
        [SerializeField] public float distance = 10.0f;
        [SerializeField] public float height = 5.0f;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float xDamping;
        [SerializeField]
        private float xDampOverhead = 1.5f;

        [HideInInspector] public bool useUnscaledTime = false;
        [HideInInspector] public bool useUnscaledLookAt = false;
        float initialBikeX;
        float xShift;

        float view = 60f;
        public bool sideViewOn;
        public bool useLookAt = true;
        public bool zoomIn;
        bool changeXpos;
        float newFov;
        Quaternion newLookRotation;

        Camera cam;
        Vector3 camFrom;
        Vector3 camTo;
        Vector3 targetFrom;
        Vector3 targetTo;
        private void Start()
        {
            cam = GetComponentInChildren<Camera>();
            initialBikeX = 0f;
            zoomIn = false;
            useUnscaledTime = false;
            useUnscaledLookAt = false;
            changeXpos = false;
            useLookAt = true;
            newLookRotation = new Quaternion();
        }
        float xOffset;
        /// <summary>
        /// Turns side view on. Update then eases the lens toward fieldOfView and, when changeX is
        /// set, eases XPos toward the bike's x.
        /// </summary>
        public void changeFOV(float fieldOfView, bool changeX, bool useLookat)
        {
            sideViewOn = true;
            useLookAt = useLookat;
            changeXpos = changeX;
            newFov = fieldOfView;
        }
        void Update()
        {            
            //solely  for dolphin rotation change FOV
            float shift = bike.localPosition.x - initialBikeX;
            // xShift holds the bike's absolute distance from initialBikeX, and at exactly zero
            // offset it keeps its last value. Below 7, view widens by 15.5 per unit, so 2 gives
            // 91; at 7 or more, view stays as last set.
            if (bike.localPosition.x != initialBikeX)
            {
                if (shift > 0)
                {
                    xShift = shift;
                }
                else if (shift < 0)
                {
                    xShift = -1f * shift;
                }
            }
            if (xShift < 7)
            {
                view = 60f + (15.5f * xShift);
            }
            

            if (zoomIn)
            {
                // zoomIn eases distance toward 5 at a rate of 1.4 per second of scaled time.
                distance = Mathf.Lerp(distance, 5f, 1.4f * Time.deltaTime);
            }
            if (!useUnscaledTime)
            {
                if (!sideViewOn)
                {
                    cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 80f, 5 * Time.deltaTime);

                    xOffset = bike.position.x * 0.2f;
                    // XPos ends at 80 percent of the bike's x, for example 8 for a bike at 10,
                    // which keeps the camera nearer the centre than the bike.
                    XPos = ((bike.position.x) - (xOffset));
                }
                else
                {
                    // Side view replaces the shift-based view with newFov.
                    view = newFov;
                    cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, view, 2f * Time.deltaTime);
                    if (changeXpos)
                    {
                        XPos = Mathf.Lerp(XPos, bike.position.x, 3f * Time.deltaTime);
                    }
                }
            }
            else
            {
                if (!sideViewOn)
                {
                    // With unscaled time off side view, the lens and XPos both ease by unscaled
                    // time, so they keep moving when timeScale is zero.
                    cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, view, 5f * Time.unscaledDeltaTime);
                    XPos = Mathf.Lerp(XPos,  0f, 1.4f * Time.unscaledDeltaTime);
                }
                else
                {
                    view = newFov;
                    cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, view, 2f * Time.unscaledDeltaTime);
                    if (changeXpos)
                    {
                        XPos = Mathf.Lerp(XPos, bike.position.x, 1.4f * Time.unscaledDeltaTime);
                    }
                }
            }
        }
        // For smoothing out approach when target changes.
        Transform savedTarget;

        void switchTarget(Transform switchTo)
        {
            Transform previousTarget = target;
            target = switchTo;
            savedTarget = previousTarget;
        }

        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;
            float wantedXPosition = target.position.x;
            // The wanted x is pushed outward by xDampOverhead on whichever side of zero the target
            // is. At the default of 1.5, x 3 gives 4.5, -3 gives -4.5, and 0 stays 0.
            if (target.transform.position.x > 0)
            {
                wantedXPosition = target.position.x + xDampOverhead;
            }
            else if (target.transform.position.x < 0)
            {
                wantedXPosition = target.position.x - xDampOverhead;
            }

            // Just use the current one for smoothing
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
            float currentXPosition = transform.position.x;

            // Damp the rotation around the y-axis
            if (!useUnscaledTime)
            {
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            }
            else
            {
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.unscaledDeltaTime);
            }

            // Damp the height
            if (!useUnscaledTime)
            {
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            }
            else
            {
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.unscaledDeltaTime);
            }

            // Damp the x position
            if (!useUnscaledTime)
            {
                currentXPosition = Mathf.Lerp(currentXPosition, wantedXPosition, (xDamping) * Time.deltaTime);
                // In scaled mode the yaw is eased a second time here, this time using unscaled
                // time.
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.unscaledDeltaTime);
            }
            else
            {
                currentXPosition = Mathf.Lerp(currentXPosition, wantedXPosition, (xDamping) * Time.unscaledDeltaTime);
            }

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
                transform.position = target.position;
            // Only z survives from this step, because the next line replaces x with XPos and y
            // with the damped height.
            transform.position -= currentRotation * Vector3.forward * distance;
            // Set the height of the camera
            transform.position = new Vector3(XPos, currentHeight, transform.position.z);
            
            if (useUnscaledLookAt)
            {
                print("useUnscaledLookAt");
                // The look direction aims 10 units below the target. Slerping by unscaled delta
                // lets the turn continue while time is paused.
                newLookRotation = Quaternion.LookRotation(target.position - transform.position - new Vector3(0, 10, 0));
                transform.rotation = Quaternion.Slerp(transform.rotation, newLookRotation, Time.unscaledDeltaTime);
            }
        }
        Vector3 SmoothApproach(Vector3 prevPos, Vector3 prevTargetPos, Vector3 targetPos, float speed)
        {
            // With a still target, v is zero and the result is targetPos plus the old offset times
            // e^-t, so the offset decays exponentially; t of 1 keeps about 37 percent. A moving
            // target adds a velocity term that carries the position along.
            float t = Time.deltaTime * speed;
            Vector3 v = (targetPos - prevTargetPos) / t;
            Vector3 f = prevPos - prevTargetPos + v;
            return targetPos - v + f * Mathf.Exp(-t);
        }
    }
}
