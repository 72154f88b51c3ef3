/*
 * On the first Player entry, sets the linked car's CarMove.triggercheck so it starts moving.
 */
using UnityEngine;

public class TriggerChecker1 : MonoBehaviour {
    public GameObject car;
    [HideInInspector]
    public bool isTrigger;
    [HideInInspector]
    public bool onlyOnceTime;


    // Use this for initialization
    void Start()
    {
        onlyOnceTime = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !onlyOnceTime)
        {
            onlyOnceTime = true;
            // Needs a CarMove on car; otherwise GetComponent returns null and this line throws.
            car.transform.gameObject.GetComponent<CarMove>().triggercheck = true;

        }

    }
}
