using UnityEngine;

public class RotateWheel : MonoBehaviour {

    public float wheelSpeed = 100.0f;
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update ()
    {
     
            // Spins about local x at wheelSpeed degrees per second.
            transform.Rotate(Vector3.right * Time.deltaTime * wheelSpeed);

        
    }

}
