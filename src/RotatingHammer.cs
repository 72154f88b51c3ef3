/*
 * Spins cannonHandle about its X axis at 90 * rotateSpeed degrees per second, 180 by default;
 * rotateLeft turns it positive and rotateRight negative. Setting both flags cancels the turn.
 */
using UnityEngine;

public class RotatingHammer : MonoBehaviour
{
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
            cannonHandle.transform.Rotate(rotateAngleLeft * rotateSpeed * Time.deltaTime, 0, 0);
        }

        if (rotateRight)
        {
            cannonHandle.transform.Rotate(rotateAngleRight * rotateSpeed * Time.deltaTime, 0, 0);
        }
    }
}
