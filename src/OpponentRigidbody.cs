/*
 * Placed on trigger zones tagged AddRigidbody or RemoveRigidbody, it gives an entering Opponent a
 * rotation-frozen Rigidbody or destroys the one it has.
 */
using UnityEngine;

public class OpponentRigidbody : MonoBehaviour {
    private bool triggerRgFlag;
    private float oppYPos;//for storing y position.
    void Start()
    {
    }

    void Update()
    {
    }
    void OnTriggerEnter(Collider hit)
    {

        //for Create Rigidbody after Barrel passes.
        if (hit.gameObject.tag == "Opponent" && this.gameObject.tag == "AddRigidbody"&&!triggerRgFlag)
        {
            // triggerRgFlag is never cleared, so each zone acts only on the first Opponent that
            // enters it.
            triggerRgFlag = true;
            print("AddRg");
            Rigidbody rg;
            oppYPos = hit.gameObject.transform.position.y;
            if (!hit.gameObject.transform.GetComponent<Rigidbody>())
            {
                // A Rigidbody already present is kept and also gets its rotation frozen.
                hit.gameObject.AddComponent<Rigidbody>();
            }
            rg = hit.gameObject.GetComponent<Rigidbody>();
            rg.constraints = RigidbodyConstraints.FreezeRotation;
        }

        //for Remove Rigidbody before Tunnel starts.
        if (hit.gameObject.tag == "Opponent" && this.gameObject.tag == "RemoveRigidbody" && !triggerRgFlag)
        {
            triggerRgFlag = true;
            print("RemoveRg");
            if(hit.gameObject.transform.GetComponent<Rigidbody>())
            {
                Destroy(hit.gameObject.transform.GetComponent<Rigidbody>());
            }
        }
    }
}
