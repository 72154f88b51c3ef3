using UnityEngine;

/// <summary>
/// Logs position, scale and collider size at start; needs a BoxCollider.
/// </summary>
public class OpponentEffect : MonoBehaviour
{
    public Transform groundRef;
    // Start is called before the first frame update
    void Start()
    {
        print("Pos : " + gameObject.transform.position);
        print("Scale : " + gameObject.transform.localScale);
        print("ColliderSize : " + gameObject.transform.GetComponent<BoxCollider>().bounds.size);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
