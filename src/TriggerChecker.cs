using UnityEngine;

public class TriggerChecker : MonoBehaviour {

	public Transform[] horrorTrees;

	private bool horrorTreeFlag;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Enables HorrorTreeEffect on every listed tree once; each tree needs that component.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && this.gameObject.tag == "HorrorTree" && !horrorTreeFlag) 
		{
			horrorTreeFlag = true;
			foreach (Transform child in horrorTrees)
			{
				child.GetComponent<HorrorTreeEffect> ().enabled = true;			
			}
		}
	}
}
