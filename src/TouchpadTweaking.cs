/*
 * Changes Touchpad.speed in steps of touchpadAddendValue, saves it to PlayerPrefs and shows the
 * stored value. Start loads the saved speed, default 1, into the touchpad.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchpadTweaking : MonoBehaviour {

	public Touchpad touchpad;
	public Text touchpadText;

	const string TouchpadPreference = "TouchpadValue";

	public float touchpadAddendValue = 0.5f;

	// Use this for initialization
	void Start () 
	{
		// Reads from PlayerPrefs, so showing it before loading gives the same value.
		DisplayTouchpadValue ();

		float savedValue = GetTouchpadValue ();
		SetTouchpadValue (savedValue);

		print ("Touchpad Final : " + savedValue);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void IncreaseTouchpadValue()
	{
		touchpad.speed += touchpadAddendValue;
		SetTouchpadValue (touchpad.speed);
		DisplayTouchpadValue ();
	}

	public void DecreaseTouchpadValue()
	{
		// Has a floor of one step, so 0.5 − 0.5 becomes 0.5 rather than 0; increases have no
		// ceiling.
		touchpad.speed = Mathf.Max(touchpad.speed - touchpadAddendValue, touchpadAddendValue);
		SetTouchpadValue (touchpad.speed);
		DisplayTouchpadValue ();
	}

	void SetTouchpadValue(float value)
	{
		PlayerPrefs.SetFloat (TouchpadPreference, value);
		touchpad.speed = value;
	}

	float GetTouchpadValue()
	{
		return PlayerPrefs.GetFloat (TouchpadPreference, 1f);
	}

	void DisplayTouchpadValue()
	{
		touchpadText.text = GetTouchpadValue ().ToString ();
	}

}
