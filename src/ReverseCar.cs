/*
 * Drives a car forward along its own facing and changes its pitch at a chain of triggers tagged
 * Rone to Rfour. The one, two and three flags mark the current stage, and Rfour restores yaw 90,
 * speed 20 and the base flag.
 */
using UnityEngine;

public class ReverseCar : MonoBehaviour {

    public Transform car;
    [HideInInspector] public bool carCantrollerFlag;
    [HideInInspector] public bool one;
    [HideInInspector] public bool two;
    [HideInInspector] public bool three;

    public float firstAngel;
    public float SecondAngel;
    public float thirdAngel;

    public float speed = 20;
	void Start () {
	carCantrollerFlag = true;
	}

	// Update is called once per frame
	void Update () {
	// Each true flag adds its own translate, so two flags set together double the distance that
	// frame.
	if (carCantrollerFlag) {
			car.Translate (Vector3.forward * Time.deltaTime * speed);
		
	}
	if (one) {
			car.Translate (Vector3.forward * Time.deltaTime * speed);
	}
		if (two) {
			car.Translate (Vector3.forward * Time.deltaTime * speed);
		}
		if (three) {
			car.Translate (Vector3.forward * Time.deltaTime * speed);
		}
	}
	void OnTriggerEnter(Collider Other)
	{
		// Component.tag is the GameObject's tag, so this matches the tag of the object that
		// entered.
		if (Other.GetComponent<Collider> ().tag == "Rone") {
			car.eulerAngles = new Vector3 (firstAngel, 0, 0);
			carCantrollerFlag = false;
			one = true;
		}
		if (Other.GetComponent<Collider> ().tag == "Rtwo") {
			car.eulerAngles = new Vector3 (SecondAngel, 0, 0);
			one = false;
			two = true;
		}
		if (Other.GetComponent<Collider> ().tag == "Rthree") {
			car.eulerAngles = new Vector3 (thirdAngel, 0, 0);
			two = false;
			three = true;
		}
		if (Other.GetComponent<Collider> ().tag == "Rfour") {
			// Reset to 20, the same as the field's default, for the final straight.
			speed = 20;
			car.eulerAngles = new Vector3 (0, 90, 0);
			three = false;
			carCantrollerFlag = true;
		}
	}
}
