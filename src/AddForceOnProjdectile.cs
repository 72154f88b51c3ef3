using UnityEngine;

/// <summary>
/// Holds a force amount but applies no force itself.
/// </summary>
public class AddForceOnProjdectile : MonoBehaviour
{
    Rigidbody projectileRig;
    [SerializeField]
    float amountOfForce = 100;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Always true while Update runs, since inactive objects get no Update.
        if (gameObject.activeSelf)
        {
           
        }
    }
}
