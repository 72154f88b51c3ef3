using UnityEngine;

public class FanRotate : MonoBehaviour {

   public float wheelSpeed = 100.0f;
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update ()
    {
     
            // Spins about local z at wheelSpeed degrees per second.
            transform.Rotate(Vector3.forward * Time.deltaTime * wheelSpeed);

        
    }

}
