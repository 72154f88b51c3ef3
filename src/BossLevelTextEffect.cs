/*
 * Fades in two instruction labels one after another once the game has started, then fades them
 * out, with the second label also growing toward scale 0.8 and later shrinking toward 0.5. Each
 * stage is a coroutine that starts the next when its loop ends, so the chain runs First, Second,
 * FadeOutFirst, FadeOutSecond in that order and needs at least two entries in instructionText.
 * Each step closes a fixed fraction of the remaining gap per frame, so targets are approached
 * rather than met exactly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossLevelTextEffect : MonoBehaviour
{
	public Text[] instructionText;

    private bool isLevelStart;
    private bool istextEffectCompPresent;

    void Start ()
	{
		// Every label starts as transparent white, so the later fades, which keep RGB and change
		// only alpha, show white text.
		for (int i = 0; i < instructionText.Length; i++)
		{
			instructionText[i].gameObject.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
		}

        isLevelStart = false;

         istextEffectCompPresent = gameObject.GetComponent<BossLevelTextEffect> () != null;
    }
	
	void Update ()
	{

        // isLevelStart latches on the first pass so the chain starts once, not every frame.
        if (GlobalValues.gameStarted && !isLevelStart && istextEffectCompPresent)
        {
            isLevelStart = true;
        		StartCoroutine (FirstTextLerp (0.75f));
          
        }

    
        
    }

    IEnumerator FirstTextLerp(float time)
    {
        float startTime = Time.time;
        float endTime = 1.75f;

        // Keeps the label's current RGB and targets alpha 1, so only opacity changes.
        Color toCol = new Color(instructionText[0].gameObject.GetComponent<Text>().color.r, instructionText[0].gameObject.GetComponent<Text>().color.g, instructionText[0].gameObject.GetComponent<Text>().color.b, 1f);

		yield return new WaitForSeconds (time);

        // The deadline counts from startTime, taken before the wait, so after 0.75 s of waiting
        // the fade runs about 1 s; at rate 2.8 per second roughly 6 percent of the gap remains,
        // leaving alpha near 0.94 at 60 fps.
        while ((Time.time < startTime + endTime))
        {
            instructionText[0].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[0].gameObject.GetComponent<Text>().color, toCol, 2.8f * Time.deltaTime);
            yield return null;
        }
        StartCoroutine(SecondTextLerp());
    }

    IEnumerator SecondTextLerp()
    {
        float startTime = Time.time;
        float endTime = 2f;

        Color toCol = new Color(instructionText[1].gameObject.GetComponent<Text>().color.r, instructionText[1].gameObject.GetComponent<Text>().color.g, instructionText[1].gameObject.GetComponent<Text>().color.b, 1f);

        Vector3 toScale = new Vector3(0.8f, 0.8f, 0.8f);

        // There is no wait here, so the fade-in and growth run the full 2 s.
        while ((Time.time < startTime + endTime))
        {
            instructionText[1].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[1].gameObject.GetComponent<Text>().color, toCol, 3f * Time.deltaTime);
            instructionText[1].gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(instructionText[1].gameObject.GetComponent<RectTransform>().localScale, toScale, 3f * Time.deltaTime);
            yield return null;
        }
		StartCoroutine (FadeOutFirstTextLerp (0.2f));
    }

    IEnumerator FadeOutFirstTextLerp(float time)
    {
		float startTime = Time.time;
		float endTime = 1.75f;

		Color toCol = new Color(instructionText[0].gameObject.GetComponent<Text>().color.r, instructionText[0].gameObject.GetComponent<Text>().color.g, instructionText[0].gameObject.GetComponent<Text>().color.b, 0f);

		yield return new WaitForSeconds (time);

		// Same timing rule as above: 0.2 s of waiting leaves about 1.55 s of fading toward alpha
		// 0.
		while ((Time.time < startTime + endTime))
		{
			instructionText[0].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[0].gameObject.GetComponent<Text>().color, toCol, 2.8f * Time.deltaTime);
			yield return null;
		}
		StartCoroutine (FadeOutSecondTextLerp (0.1f));
    }

    IEnumerator FadeOutSecondTextLerp(float time)
    {
		float startTime = Time.time;
		float endTime = 1.75f;

		Color toCol = new Color(instructionText[1].gameObject.GetComponent<Text>().color.r, instructionText[1].gameObject.GetComponent<Text>().color.g, instructionText[1].gameObject.GetComponent<Text>().color.b, 0f);

		Vector3 toScale = new Vector3(0.5f, 0.5f, 0.5f);

		yield return new WaitForSeconds (time);

		// 0.1 s of waiting leaves about 1.65 s; this last stage starts nothing further.
		while ((Time.time < startTime + endTime))
		{
			instructionText[1].gameObject.GetComponent<Text>().color = Color.Lerp(instructionText[1].gameObject.GetComponent<Text>().color, toCol, 2.8f * Time.deltaTime);
			instructionText[1].gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp(instructionText[1].gameObject.GetComponent<RectTransform>().localScale, toScale, 3f * Time.deltaTime);
			yield return null;
		}
    }
}
