using UnityEngine;
using System.Collections;

public class TestTime : MonoBehaviour 
{

	public float endTime = 1.5f;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine (NitroBoost ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Moves 5 units per second along local Z for endTime seconds, e.g. 1.5 s gives 7.5 units.
	/// </summary>
	IEnumerator NitroBoost()
	{
		float elapsed = 0;

		while (elapsed < endTime) 
		{
			elapsed += Time.deltaTime;
			transform.Translate (0, 0, 5 * Time.deltaTime);

			yield return null;
		}
	}
}
