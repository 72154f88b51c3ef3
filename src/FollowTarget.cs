using UnityEngine;

/// <summary>
/// follows the given target's transform on update
/// </summary>
public class FollowTarget : MonoBehaviour {

    public Transform target;

	void Start () {
	}
	
	void Update () {
		


        // Does nothing while target is unset or destroyed.
        if(target)
        {
            // Copies local values, so it only matches in world space when both share a parent
            // space.
            transform.localPosition = target.localPosition;
            transform.localEulerAngles = target.localEulerAngles;
        }
	}

}
