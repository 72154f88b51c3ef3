/*
 * Moves the object along x at speed units per second, turning back at leftRange and rightRange,
 * while spinning it about z at 45 * rotateSpeed degrees per second.
 */
using UnityEngine;

public class SideRolling : MonoBehaviour
{
    public float leftRange = -5;
    public float rightRange = 5;
    bool goneRight;
    bool goneLeft;
    public float speed = 8;
    public float rotateSpeed = 3;
    Vector3 direction = Vector3.right;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Moves first and checks the ranges after. The object can pass a range by one frame's step
        // before it turns.
        transform.position += direction * (Time.deltaTime * speed);
        if (transform.position.x <= leftRange)
        {
            goneRight = true;
            direction = Vector3.right;
            goneLeft = false;
        }
        if (transform.position.x >= rightRange)
        {

            goneLeft = true;
            direction = Vector3.left;
            goneRight = false;
        }
        transform.Rotate(0, 0, 45 * (Time.deltaTime * rotateSpeed));
    }



}
