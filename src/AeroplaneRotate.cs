/*
 * Orbits this object about point's world-up axis at speed degrees per second.
 */
using UnityEngine;

public class AeroplaneRotate : MonoBehaviour {

	public Transform  point;
	public float speed;
	void Start () {
			
		
	}
	
	
	void Update () {

		transform.RotateAround(point.position,Vector3.up,speed* Time.deltaTime);


	}
}
