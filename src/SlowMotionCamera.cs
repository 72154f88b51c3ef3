/*
 * When a Player-tagged collider enters this trigger, sets the global Time.timeScale to
 * timeScaleUnits and restores it to 1 after time seconds.
 */
using UnityEngine;
using System.Collections;

public class SlowMotionCamera : MonoBehaviour 
{
	[HideInInspector]
    public bool slowMotionCamera_Flag;
	public float time = 0.3f;

	[SerializeField]
	private float timeScaleUnits = 0.45f;

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Player" && !slowMotionCamera_Flag)
        {
			// Blocks re-triggering until the coroutine restores normal speed.
			slowMotionCamera_Flag = true;
			Time.timeScale = timeScaleUnits;
            StartCoroutine(normalCameraSpeed());
        }
    }

    IEnumerator normalCameraSpeed()
    {
		// WaitForSeconds uses scaled time; at a scale of 0.45, a wait of 0.3 lasts about 0.67 real
		// seconds.
		yield return new WaitForSeconds (time);
        Time.timeScale = 1f;
        slowMotionCamera_Flag = false;
    }
}
