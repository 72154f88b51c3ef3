using UnityEngine;

/// <summary>
/// Keyboard test control: tilts on z and moves forward along local z.
/// </summary>
public class RotationaLattuKeyboard : MonoBehaviour
{
    private float rotationAngle;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        rotationAngle = Input.GetAxis("Horizontal");

        if (Input.GetAxis("Vertical") > 0)
        {
            transform.Translate(0, 0, Time.deltaTime);
        }

        // A full horizontal axis tilts 22.5 degrees, with right leaning negative.
        gameObject.transform.rotation = Quaternion.Euler(0, 0, rotationAngle * -45 * 0.5f);
        
    }
}
