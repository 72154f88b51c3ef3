using UnityEngine;

public class FlyDownTrigger : MonoBehaviour 
{
	public Transform roadToLerp;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Reacts only when this object carries the FlyDownTrigger tag and the entering collider is an
	/// Opponent.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if ((hit.gameObject.tag == "Opponent") && (gameObject.tag == "FlyDownTrigger")) 
		{
			print ("isTriggered");
		}
	}
}
