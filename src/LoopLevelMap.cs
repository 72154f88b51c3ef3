/*
 * Wraps this map piece forward: when its world z drops below shiftPoint, it jumps 15000 units
 * ahead in local z. For example, -4501 becomes 10499 when local and world z coincide. The shifting
 * flag blocks another jump for one second.
 */
using UnityEngine;
using System.Collections;

public class LoopLevelMap : MonoBehaviour {

	public bool shifting;
	
	// Use this for initialization
	void Start () {
	
		shifting = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (transform.position.z < shiftPoint && shifting == false) {
			
			shifting = true;
			
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z + 15000f);

			StartCoroutine(resetShift());
		}
	}
	
	public float shiftPoint = -4500f;
	
	IEnumerator resetShift()
	{
		yield return new WaitForSeconds(1.0f);
	
		shifting = false;
	}
}
