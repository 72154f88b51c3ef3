/*
 * On the first entry of a collider tagged dead, clears the linked car's CarMove.triggercheck so it
 * stops moving.
 */
using UnityEngine;

public class StopTriggerChecker : MonoBehaviour {
    public GameObject car;
    [HideInInspector]
    public bool isTrigger;
    [HideInInspector]
    public bool onlyOnceTime;


    // Use this for initialization
    void Start () {
        onlyOnceTime = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "dead" && !onlyOnceTime)
        {
            onlyOnceTime = true;
            // Needs a CarMove on car; otherwise GetComponent returns null and this line throws.
            car.transform.gameObject.GetComponent<CarMove>().triggercheck = false;

        }

    }
}
