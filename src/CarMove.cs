/*
 * Moves a car along world +z each frame while triggercheck is set and the player is not dead.
 * Other scripts clear or set triggercheck to stop or start it, and its own Stop trigger halts it
 * once.
 */
using UnityEngine;

public class CarMove : MonoBehaviour {

    [HideInInspector]
    public bool triggercheck;
    [HideInInspector]
    public float currSpeed;
    float actualCurrSpeed;
    float minVelocity;
    public float speed;
    [HideInInspector]
    public bool only_Once;

    public Transform vehicle;
    public bool leftTurn;
    public bool rightTurn;

    void Start()
    {
        only_Once = false;
        minVelocity = 0.1f;
        currSpeed = 0;
        triggercheck = true;
    }

    void Update()
    {

        if (triggercheck && !MovementController.instance.isDead)
        {
            actualCurrSpeed = minVelocity + speed;

            // Per-frame z step; for example speed 1 at deltaTime 0.0166 gives 1.1 * 0.0166 * 100 /
            // 1.66, about 0.011 units.
            currSpeed = actualCurrSpeed * Time.deltaTime * 100 / 1.66f;

            moveCar();
        }

    }
    void OnTriggerEnter(Collider other)
    {
        // Only the first Stop trigger halts the car; only_Once makes later Stop entries do
        // nothing.
        if (other.tag == "Stop" && !only_Once)
        {
            only_Once = true;
            triggercheck = false;
        }
        if (other.tag == "R_one" && leftTurn)
        {
            vehicle.eulerAngles = new Vector3(1, 0, 0);
        }
    }
    public void moveCar()
    {


        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + currSpeed);

       
    }
}
