/*
 * Drifts the object diagonally outward and forward each frame, choosing the side from the sign of
 * its starting X.
 */
using UnityEngine;

public class LattuRotPos : MonoBehaviour {

    private Vector3 sideDirectionRight;
    private Vector3 sideDirectionLeft;
    private Vector3 forwardDirection;
    private Vector3 startPos;
    public float moveSpeed = 5.0f;

    // Start is called before the first frame update
    void Start() {
        sideDirectionRight = Vector3.right;
        sideDirectionLeft = Vector3.left;
        forwardDirection = Vector3.forward;

        startPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update() {
        // Each axis gets moveSpeed units per second, so at 5 the diagonal speed is about 7.07. A
        // start X of exactly 0 matches neither branch, and the object stays put.
        if (startPos.x > 0) {
            transform.position += sideDirectionRight * (Time.deltaTime * moveSpeed) + forwardDirection * (Time.deltaTime * moveSpeed);
        }

        if (startPos.x < 0) {
            transform.position += sideDirectionLeft * (Time.deltaTime * moveSpeed) + forwardDirection * (Time.deltaTime * moveSpeed);
        }
    }
}
