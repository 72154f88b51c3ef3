/*
 * In Start, passes its road transforms and start Z value to SartingRoadsLooper.instance, then
 * hides actualRoadSet if one is assigned.
 */
using UnityEngine;

public class StartingRoadsInitializer : MonoBehaviour {

	public static StartingRoadsInitializer instance;
	public Transform[] startingRoads;
	[Space]
	public GameObject actualRoadSet;
	public float startPointOnZ = 4000;
	// Use this for initialization

	void Awake () 
	{
		// Whichever initializer wakes last becomes instance.
		instance = this;
	}

	/// <summary>
	/// Runs after all Awake calls, but SartingRoadsLooper.instance must already be set or the copy
	/// fails.
	/// </summary>
	void Start () 
	{
		SartingRoadsLooper.instance.startingRoads = this.startingRoads;
		SartingRoadsLooper.instance.startPointOnZ = this.startPointOnZ;

		if (actualRoadSet != null) 
		{
			actualRoadSet.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
