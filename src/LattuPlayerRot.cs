using UnityEngine;

/// <summary>
/// Spins the top model around Y in proportion to forward speed, e.g. 10 units/s gives 900 degrees
/// per second.
/// </summary>
public class LattuPlayerRot : MonoBehaviour {

    public Transform lattuObj;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Spinning stops whenever the MovementController component is disabled.
        if (MovementController.instance.GetComponent<MovementController>().enabled) {
            lattuObj.transform.Rotate(0, -90 * Time.deltaTime * MovementController.instance.playerRig.velocity.z, 0);
        }
    }
}
