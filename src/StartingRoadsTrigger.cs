using UnityEngine;

public class StartingRoadsTrigger : MonoBehaviour {

	Transform[] startingRoads;
	bool transpositioning = false;
	// Use this for initialization
	void Start () 
	{
		// Takes the looper's road array, which StartingRoadsInitializer assigns in its Start.
		startingRoads = SartingRoadsLooper.instance.startingRoads;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("Player")  && this.gameObject.tag == "roadSpawn" && transpositioning) 
		{
			return;
		}
	}
}
