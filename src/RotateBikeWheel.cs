/*
 * Spins the wheel about its local z at wheelSpeed degrees per second until the level is complete.
 */
using UnityEngine;

public class RotateBikeWheel : MonoBehaviour {

    public float wheelSpeed = 100.0f;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!MovementController.instance.isLevelComplete)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * wheelSpeed);
        }
    }
}
