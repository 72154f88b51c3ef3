/*
 * Pulses a material's _MKGlowTexColor between its starting colour and targetColor. ColorTransition
 * and ColorReset each ease the colour for 0.8 s and then start the other, so the cycle repeats
 * while the object is active.
 */
using UnityEngine;
using System.Collections;

public class GlowColorLerp : MonoBehaviour {

	Color currentColor;
	Color originalColor;
	public Color targetColor = Color.yellow;

	private float endTime = 8f/10f;

	[SerializeField]
	[Range(0.01f,0.1f)]
	private float lerpSpeed = 4f/100f;
	// Use this for initialization
	void Start () {
		currentColor = GetComponent<Renderer> ().material.GetColor ("_MKGlowTexColor");
		originalColor = currentColor;
		StartCoroutine (ColorTransition());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator ColorTransition()
	{
		float startTime = Time.time;
		while (Time.time < startTime + endTime) 
		{
			currentColor = Color.Lerp(currentColor ,targetColor, lerpSpeed);
			transform.GetComponent<Renderer> ().material.SetColor ("_MKGlowTexColor" , currentColor);
			yield return null;
		}
		StartCoroutine (ColorReset());
	}


	IEnumerator ColorReset()
	{
		float startTime = Time.time				;
		// Starts from the colour actually on the material, which may not have reached targetColor.
		currentColor = transform.GetComponent<Renderer> ().material.GetColor ("_MKGlowTexColor");
		while (Time.time < startTime + endTime) 
		{
			currentColor = Color.Lerp(currentColor ,originalColor, lerpSpeed);
			transform.GetComponent<Renderer> ().material.SetColor ("_MKGlowTexColor" , currentColor);
			yield return null;
		}
		StartCoroutine (ColorTransition());
	}
}
