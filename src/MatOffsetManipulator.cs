/*
 * Scrolls a material's main texture offset every frame by 0.001 times each speed, e.g. speedX 5
 * adds 0.005 per frame, and restores the starting offset when disabled or destroyed.
 */
using UnityEngine;

public class MatOffsetManipulator : MonoBehaviour {


   public Material targetMat;

    public float speedX;
    public float speedY;

    private Vector2 orignalOffset;

	// Use this for initialization
	void Start () {
        orignalOffset = targetMat.mainTextureOffset;
	}
	
	// Update is called once per frame
	void LateUpdate () {
        targetMat.mainTextureOffset = new Vector2(targetMat.mainTextureOffset.x + 0.001f*speedX, targetMat.mainTextureOffset.y + 0.001f * speedY);
	}

    void OnDestroy()
    {
        targetMat.mainTextureOffset = orignalOffset;
    }

    void OnDisable()
    {
        targetMat.mainTextureOffset = orignalOffset;
    }
}
