/*
 * Raises the static isWheelHit flag when this collider enters or stays in a trigger tagged "dead".
 * All instances share the flag; each instance's Start sets it back to false, and nothing else here
 * clears it.
 */
using UnityEngine;

public class WheelCollision : MonoBehaviour
{
    public static bool isWheelHit;

    private void Start()
    {
        isWheelHit = false;
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "dead")
        {
            isWheelHit = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "dead")
        {
            isWheelHit = true;
        }
    }
}
