/*
 * Spins this object about X at 90 * rotateSpeed degrees per second, 180 by default, with
 * rotateLeft positive and rotateRight negative. Setting both flags cancels the turn.
 */
using UnityEngine;

public class RotatingRollingGuage : MonoBehaviour
{
    public bool rotateLeft;
    public bool rotateRight;

    public float rotateSpeed = 2;

    private float rotateAngleLeft;
    private float rotateAngleRight;
    // Start is called before the first frame update
    void Start()
    {
        if (rotateLeft)
        {
            rotateAngleLeft = 90;
        }

        if (rotateRight)
        {
            rotateAngleRight = -90;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (rotateLeft)
        {
            transform.Rotate(rotateAngleLeft * rotateSpeed  * Time.deltaTime, 0, 0);
        }

        if (rotateRight)
        {
            transform.Rotate(rotateAngleRight * rotateSpeed * Time.deltaTime, 0, 0);
        }
    }
}
