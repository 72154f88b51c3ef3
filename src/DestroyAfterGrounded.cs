/*
 * Half a second after it starts, raises a copy of obstaclePrefab from y = -10 to y = 5 at this
 * object's x and z. It hides this object's mesh halfway through the rise and destroys this object
 * 2.5 s later, while the unparented obstacle stays.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterGrounded : MonoBehaviour {

	[SerializeField]
	private Transform obstaclePrefab;

	public float obstacleDeployTime = 0.5f;

	// Use this for initialization
	IEnumerator Start () {

		yield return new WaitForSeconds (0.5f);

		Transform obstacle = Instantiate (obstaclePrefab, new Vector3 (transform.position.x, 5f, transform.position.z ), Quaternion.identity);

		iTween.MoveFrom(obstacle.gameObject, iTween.Hash("position",new Vector3 (transform.position.x , -10f, transform.position.z),"time",obstacleDeployTime,"easetype",iTween.EaseType.easeInCirc)); 

		yield return new WaitForSeconds (obstacleDeployTime/2);

		GetComponent<MeshRenderer> ().enabled = false;

		yield return new WaitForSeconds (2.5f);

		Destroy (gameObject);
	}

}
