/*
 * Pulses the object's scale forever. It shrinks to wobbleAmount times its starting scale over dur
 * seconds, then grows back over dur, with each iTween completion calling the other method by name.
 */
using UnityEngine;

public class WobbleEffect : MonoBehaviour {

    public float dur;
	public float wobbleAmount;

	private Vector3 actualScale;
	private Vector3 wobbleScale;
	
	void Awake () {
	
	}

    void Start()
    {
        // Capturing the scale and starting in Start rather than Awake lets code that adds this
        // component set dur and wobbleAmount first.
        actualScale = transform.localScale;
        scaleIn();
    }

    void scaleIn()
	{
		wobbleScale = actualScale * wobbleAmount;
	 	//scaling in
	 	iTween.ScaleTo(gameObject, iTween.Hash("scale", wobbleScale, "time", dur, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "scaleOut", "oncompletetarget", gameObject));
	}

    void scaleOut()
	{
		wobbleScale = actualScale * wobbleAmount;
		//scaling out
		iTween.ScaleTo(gameObject, iTween.Hash("scale",  actualScale, "time", dur, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "scaleIn", "oncompletetarget", gameObject));
	}
}
