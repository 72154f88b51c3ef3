/*
 * Chase camera that sits distance behind the target along the target's yaw. It eases yaw and
 * height separately by their damping factors, then looks at the target.
 */
using UnityEngine;

public class TempFollowScript : MonoBehaviour {

	[SerializeField] private Transform target;
	[SerializeField] private float rotationDamping;
	[SerializeField] private float heightDamping;
	[SerializeField] public float distance = 10.0f;
    [SerializeField] public float height = 5.0f;
 
    void LateUpdate () 
	{
		if (!target)
			return;
 
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
 
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
 
        // LerpAngle takes the short way around the wrap, so going from 350 to 10 passes through 0
        // instead of back through 180.
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
 
        transform.position = target.position;
        // With yaw 0 and distance 10, the camera ends up 10 units along -Z from the target.
        transform.position -= currentRotation * Vector3.forward * distance;
 
        // Height is replaced after the offset, so the offset only places the camera in X and Z.
        transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
 
        transform.LookAt (target);
    }
}
