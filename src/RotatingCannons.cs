/*
 * Spins rotatingCube about X at 90 degrees per second and cannonHandle about Y at 90 * rotateSpeed
 * degrees per second, positive for rotateLeft and negative for rotateRight. The angles are fixed
 * once in Start.
 */
using UnityEngine;

public class RotatingCannons : MonoBehaviour
{
    public Transform rotatingCube;
    public Transform cannonHandle;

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

        // If both flags are set, both blocks run and cancel: 90 + (-90) gives no net turn.
        if (rotateRight)
        {
            rotateAngleRight = -90;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(rotateLeft)
        {
            rotatingCube.transform.Rotate(rotateAngleLeft * Time.deltaTime,0,0);
            cannonHandle.transform.Rotate(0, rotateAngleLeft * rotateSpeed * Time.deltaTime, 0);
        }

        if (rotateRight)
        {
            rotatingCube.transform.Rotate(rotateAngleRight * Time.deltaTime, 0, 0);
            cannonHandle.transform.Rotate(0, rotateAngleRight * rotateSpeed * Time.deltaTime, 0);
        }
    }
}
