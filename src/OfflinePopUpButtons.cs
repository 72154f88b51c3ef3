/*
 * Holds three inspector-assigned popup RectTransforms and has no behaviour of its own.
 */
using UnityEngine;

public class OfflinePopUpButtons : MonoBehaviour {

    public RectTransform backGround;
    public RectTransform collectButton;
    public RectTransform collect2x;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	
}
