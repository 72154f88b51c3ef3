using UnityEngine;

public class TriggerAnimationScript : MonoBehaviour {

	public GameObject animObject;

	private Animation anim;

	// Use this for initialization
	void Start () {
		anim = animObject.GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the "CardAnim" clip on every player entry; animObject needs an Animation component.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == "Player") 
		{
			anim.Play("CardAnim");
		}
	}
}
