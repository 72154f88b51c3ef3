/*
 * Spins the object every frame about whichever local axes are ticked, at rotateAngle times
 * rotateSpeed degrees per second. Start turns the two direction flags into signed angles once, so
 * changing the flags or rotateAngle during play does not change those angles until the component
 * starts again.
 */
using UnityEngine;

public class AxisRotationScript : MonoBehaviour
{
    // 1st bool = rotationAngle in positive degree 
    // 2nd bool = rotationAngle in negative degree
    [Space]
    [Header("Select Your Direction.")]
    public bool clockWiseDirection;
    public bool antiClockWiseDirection;

    [Space]
    [Header("Select Which Axis You Want to Rotate.")]
    [Header("Select only 1 option per GameObject (For Better Performance)")]
    public bool rotateInX;

    public bool rotateInY;

    public bool rotateInZ;

    /// <summary>
    /// Each of these stays zero unless its direction flag was set at Start. With both flags set,
    /// the two rotations cancel out every frame.
    /// </summary>
    float clockWiseRotation;
    float antiClockWiseRotation;
    public float rotateSpeed = 3f;

    public float rotateAngle = 90f;



    // Start is called before the first frame update
    void Start()
    {
        if (clockWiseDirection)
        {
            clockWiseRotation = rotateAngle;

        }

        if (antiClockWiseDirection)
        {
            antiClockWiseRotation = -rotateAngle;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (rotateInX)
        {
            if (clockWiseDirection)
            {
                // Worked example: rotateAngle 90 and rotateSpeed 3 give 270 degrees per second,
                // which is 4.5 degrees in a frame at 60 frames per second.
                transform.Rotate(clockWiseRotation * Time.deltaTime * rotateSpeed, 0f, 0f);
            }
            if (antiClockWiseDirection)
            {
                transform.Rotate(antiClockWiseRotation * Time.deltaTime * rotateSpeed, 0f, 0f);
            }
        }

        if (rotateInY)
        {
            if (clockWiseDirection)
            {
                transform.Rotate(0f, clockWiseRotation * Time.deltaTime * rotateSpeed, 0f);
            }
            if (antiClockWiseDirection)
            {
                transform.Rotate(0f, antiClockWiseRotation * Time.deltaTime * rotateSpeed, 0f);
            }
        }

        if (rotateInZ)
        {
            if (clockWiseDirection)
            {
                transform.Rotate(0f, 0f, clockWiseRotation * Time.deltaTime * rotateSpeed);
            }
            if (antiClockWiseDirection)
            {
                transform.Rotate(0f, 0f, antiClockWiseRotation * Time.deltaTime * rotateSpeed);
            }
        }
    }
}
