/*
 * Spins this object about Y at 90 * rotateSpeed degrees per second, 270 by default, clockwise
 * positive and anticlockwise negative.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour
{
    public bool clockWiseDirection;
    public bool antiClockWiseDirection;

    public float rotateSpeed = 3;

    private float clockWiseRotation;
    private float antiClockWiseRotation;

    // Start is called before the first frame update
    void Start()
    {
        if (clockWiseDirection)
        {
            clockWiseRotation = 90;
        }
        if (antiClockWiseDirection)
        {
            antiClockWiseRotation = -90;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Each branch requires the other flag to be off, so setting both or neither leaves the
        // object still.
        if (clockWiseDirection && !antiClockWiseDirection)
        {
            transform.Rotate(0, (clockWiseRotation * Time.deltaTime * rotateSpeed), 0);
        }

        if (antiClockWiseDirection && !clockWiseDirection)
        {
            transform.Rotate(0, (antiClockWiseRotation * Time.deltaTime * rotateSpeed), 0);
        }
    }
}
