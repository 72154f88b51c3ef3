/*
 * Once the player enters this object's trigger, turns three referenced transforms each frame
 * toward their own Z angles until they settle.
 */
using UnityEngine;

public class HideAndSeek : MonoBehaviour
{
    [Header("Object References.")]
    public Transform object1;
    public Transform object2;
    public Transform object3;
    [Header("Individual Rotations.")]
    public float obj1RotZ;
    public float obj2RotZ;
    public float obj3RotZ;

    public float RotationSpeed = 2f;
    /// <summary>
    /// Set only in OnTriggerEnter and never cleared, so the rotation keeps running after the first
    /// hit.
    /// </summary>
    private bool hitFlag;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (hitFlag)
        {
            Quaternion toRotation = Quaternion.Euler(0, 0, obj1RotZ);
            // Each frame covers RotationSpeed × deltaTime of the remaining turn, e.g. 2 × 0.016 ≈
            // 0.03, so the turn slows near the target. Lerp clamps this fraction, so a frame of
            // 0.5 s or longer snaps straight there.
            object1.transform.rotation = Quaternion.Lerp(object1.transform.rotation, toRotation, RotationSpeed * Time.deltaTime);
            Quaternion toRotation2 = Quaternion.Euler(0, 0, obj2RotZ);
            object2.transform.rotation = Quaternion.Lerp(object2.transform.rotation, toRotation2, RotationSpeed * Time.deltaTime);
            Quaternion toRotation3 = Quaternion.Euler(0, 0, obj3RotZ);
            object3.transform.rotation = Quaternion.Lerp(object3.transform.rotation, toRotation3, RotationSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider hit) {
        if (hit.gameObject.tag == "Player" && gameObject.tag == "HideAndSeek") {
            hitFlag = true;
        }
    }
}
