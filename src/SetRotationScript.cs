/*
 * When an object tagged "Eagle" enters this trigger, tilts objToRotate to angle degrees about
 * local x and destroys the eagle 3.5 seconds later.
 */
using UnityEngine;

public class SetRotationScript : MonoBehaviour
{
    [SerializeField]
    private Transform objToRotate;
    [SerializeField]
    private float angle = -20;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Eagle")
        {
            // Sets an absolute rotation, so repeated triggers give the same tilt rather than
            // adding to it.
            objToRotate.localRotation = Quaternion.Euler(angle, 0, 0);
            Destroy(hit.gameObject, 3.5f);
        }
    }

}
