/*
 * Flashes the road material's glow when another script sets the static jumpFlag. Update clears the
 * flag, _MKGlowTexColor turns yellow 0.1 s later, and it returns to cyan after a further 1.7 s.
 */
using UnityEngine;
using System.Collections;

public class MatColorChangeScript : MonoBehaviour {


	public Material roadMat;
	public Material fromMat;
	public Material toMat;
	public static bool jumpFlag;

	// Use this for initialization
	void Start () {
		roadMat = fromMat;
		jumpFlag = false;
	}
	
	IEnumerator SetJumpMat(float time)
	{
		yield return new WaitForSeconds(time);
		// The colour is set on the material itself, so every renderer using it changes.
		roadMat.SetColor("_MKGlowTexColor",Color.yellow);
		StartCoroutine(ResetMat(1.7f));
	}
	
	IEnumerator ResetMat(float time)
	{
		yield return new WaitForSeconds(time);
		roadMat.SetColor("_MKGlowTexColor",Color.cyan);
	}

	// Update is called once per frame
	void Update () {
		
		if (jumpFlag) {
            jumpFlag = false;
            StartCoroutine(SetJumpMat(.1f));
		}
	}
}
