using UnityEngine;

public class ExplosionDemoReactivator : MonoBehaviour
{
    public float TimeDelayToReactivate = 3f;

    void Start()
    {
        // The first call runs at once, then repeats every TimeDelayToReactivate seconds; the delay
        // is read only at Start.
        InvokeRepeating("Reactivate", 0, TimeDelayToReactivate);
    }

    //Turn the parent and all children off and then on again
    void Reactivate()
    {
        Transform[] children = GetComponentsInChildren<Transform>();

        foreach (Transform child in children)
        {
            child.gameObject.SetActive(false);      // Turns of all Prefab attached Components 
            child.gameObject.SetActive(true);       // Turns them back on again
        }
    }
}
