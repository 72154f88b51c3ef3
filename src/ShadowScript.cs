/*
 * Each LateUpdate fades, shifts and stretches a shadow plane under the bike from
 * MovementController's state. The shadow is hidden once the level is complete or the bike is dead.
 * On the ground it fades in and follows the bike's pitch; in the air it fades out and narrows.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour
{
	public Transform newBike;
	public GameObject shadowPlane;
	Material shadowMat;
	float newX;
	float xScale;
	float curAlpha;

	// Use this for initialization
	void Start ()
	{
		// Reading .material gives this renderer its own material instance, so alpha changes affect
		// only this shadow.
		shadowMat = shadowPlane.GetComponent<MeshRenderer> ().material;
		shadowMat.color = new Color (shadowMat.color.r, shadowMat.color.g, shadowMat.color.b, 1f);
		curAlpha = 1f;
		newX = -0.3f;
	}

	void LateUpdate ()
	{
		// if the level is completed stop updating the shadow
		if (MovementController.instance.isLevelComplete || MovementController.instance.isDead) {
			if (shadowPlane.activeSelf) {
				shadowPlane.SetActive (false);
			}
			return;
		}

		if (MovementController.instance.isGrounded) {
			curAlpha = Mathf.Lerp (curAlpha, 1f, 3f * Time.deltaTime);
			xScale = Mathf.Lerp (xScale, 1f, 3f * Time.deltaTime);

			// localEulerAngles runs from 0 to 360, so a forward tilt shows as 2 to 26 and a backward
			// tilt as 334 to 358, taken less 360.
			if (newBike.localEulerAngles.x > 2f && newBike.localEulerAngles.x < 26f) {
				// A forward tilt of 25 gives newX 0.03 and stretches the shadow toward 1.5.
				newX = (newBike.localEulerAngles.x / 25f) * 0.03f;
				xScale = Mathf.Lerp (xScale, 1.5f, 3f * Time.deltaTime);
			} else if (newBike.localEulerAngles.x - 360f < -2f && newBike.localEulerAngles.x - 360f > -26f) {
				// A backward tilt of 340 gives -20 / 25 * -0.03 = 0.024 and narrows the shadow
				// toward 0.5.
				newX = ((newBike.localEulerAngles.x - 360f) / 25f) * -0.03f;
				xScale = Mathf.Lerp (xScale, 0.5f, 3f * Time.deltaTime);
			} else {
				// When the bike is nearly level, the shadow returns to its base offset of -0.3.
				newX = -0.3f;
				xScale = Mathf.Lerp (xScale, 1f, 3f * Time.deltaTime);
			}
			
			
		}	
		else
		{
			curAlpha = Mathf.Lerp (curAlpha, 0f, 1.5f * Time.deltaTime);
			xScale = Mathf.Lerp (xScale, 0.5f, 3f * Time.deltaTime);
		}
		// Alpha is smoothed twice: curAlpha lerps toward its target, then the material alpha lerps
		// toward curAlpha at rate 5.
		shadowMat.color = Color.Lerp(shadowMat.color, new Color(shadowMat.color.r, shadowMat.color.g, shadowMat.color.b, curAlpha), 5f * Time.deltaTime);
		// Only the x of position and scale change; y and z are kept as they are.
		transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3(newX, transform.localPosition.y, transform.localPosition.z), 1.5f * Time.deltaTime);
		transform.localScale = Vector3.Lerp (transform.localScale, new Vector3(xScale, transform.localScale.y, transform.localScale.z), 5f * Time.deltaTime);
	}
}
