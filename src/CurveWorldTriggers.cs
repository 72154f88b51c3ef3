/*
 * Once something tagged "Player" enters, eases the curved-world controller's bend and bias toward
 * this trigger's values on each enabled axis. The easing stops when timer reaches maxTime =
 * timeFactor / speed. timer grows by smoothness × deltaTime, so speed 2 gives a maxTime of 5,
 * reached after 5 / 8 = 0.625 s of game time.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class CurveWorldTriggers : MonoBehaviour {
	
	[SerializeField]
	private float XAxisBendSize;
	[SerializeField]
	private float XBias;

	[Space]
	[SerializeField]
	private float YAxisBendSize;
	[SerializeField]
	private float YBias;

	[Space]
	[SerializeField]
	private float ZAxisBendSize;
	[SerializeField]
	private float ZBias;

	[Space]
	[SerializeField]
	private bool xBend;
	[SerializeField]
	private bool yBend;
	[SerializeField]
	private bool zBend;

	[Space]
	[SerializeField]
	private float speed;

	private bool curvedWorldFlag;
	/// <summary>
	/// timeFactor and smoothness together set how long the easing runs.
	/// </summary>
	private int timeFactor = 10;
	private float smoothness = 8f;
	private float timer;
	private float maxTime;
	private CurvedWorld_Controller curvedWorldRefScript;
	// Use this for initialization
	void Start () {
		curvedWorldFlag = false;
		curvedWorldRefScript = CurvedWorldReferences.instance.curvedWorldController.GetComponent<CurvedWorld_Controller> ();
		// With speed 0, float division gives infinity, so the timer never ends; the lerp factor is
		// also 0, so nothing changes.
		maxTime = timeFactor / speed;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer < maxTime && curvedWorldFlag == true){
			timer += Time.deltaTime*smoothness;
			if(timer >= maxTime){
				Debug.Log (timer + " secs");
			}
			if (curvedWorldFlag == true && xBend == true) {
				// Each frame closes speed × deltaTime of the gap, and the values are never
				// snapped. With speed 2 at 60 fps, the roughly 37 frames before the timer runs out
				// leave about 28% of the gap.
				curvedWorldRefScript._V_CW_Bend_X = Mathf.Lerp (curvedWorldRefScript._V_CW_Bend_X, XAxisBendSize, speed * Time.deltaTime);
				curvedWorldRefScript._V_CW_Bias_X = Mathf.Lerp (curvedWorldRefScript._V_CW_Bias_X, XBias, speed * Time.deltaTime);
			}
			if (curvedWorldFlag == true && yBend == true) {
				curvedWorldRefScript._V_CW_Bend_Y = Mathf.Lerp (curvedWorldRefScript._V_CW_Bend_Y, YAxisBendSize, speed * Time.deltaTime);
				curvedWorldRefScript._V_CW_Bias_Y = Mathf.Lerp (curvedWorldRefScript._V_CW_Bias_Y, YBias, speed * Time.deltaTime);
			}
			if (curvedWorldFlag == true && zBend == true) {
				curvedWorldRefScript._V_CW_Bend_Z = Mathf.Lerp (curvedWorldRefScript._V_CW_Bend_Z, ZAxisBendSize, speed * Time.deltaTime);
				curvedWorldRefScript._V_CW_Bias_Z = Mathf.Lerp (curvedWorldRefScript._V_CW_Bias_Z, ZBias, speed * Time.deltaTime);
			}
        }
    }

	void OnTriggerEnter(Collider otherCollider){
		if (otherCollider.gameObject.tag == "Player") {
			// The flag is set once and never cleared here, so a trigger only starts its easing
			// once.
			if (curvedWorldFlag == false) {
				curvedWorldFlag = true;
				Debug.Log ("CurveWorldTrigger");
			}
		}
	}
}
