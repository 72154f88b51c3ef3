using UnityEngine;

public class MeshOffInHeirarchy : MonoBehaviour {

	/// <summary>
	/// Counts active transforms including the root, so the root keeps its renderer and every later
	/// active child is hidden.
	/// </summary>
	int activeCount;  

	// Use this for initialization
	void Start () {
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			if (child.gameObject.activeSelf) 
			{
				activeCount++;
				if(activeCount > 1)
				{
					// Each active child past the root needs a MeshRenderer or this throws.
					child.gameObject.GetComponent<MeshRenderer>().enabled = false;
				}

			}

		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
