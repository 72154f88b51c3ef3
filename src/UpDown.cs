/*
 * Bobs the object in 2-unit jumps per frame, up while up is set and down while down is set;
 * coroutines swap the two flags 0.8 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpDown : MonoBehaviour {

    [HideInInspector]
    public bool up;
    [HideInInspector]
    public bool down;
    void Start () {
        up = true; 	
	}
	
	// Update is called once per frame
	void Update () {
	    if(up )
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
            // Every frame spent going up starts another goDownLater, so many coroutines overlap
            // and keep setting the flags after the first swap.
            StartCoroutine(goDownLater());
        }
        if(down)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 2, transform.position.z);
            StartCoroutine(goUpLater());
        }
	}
    IEnumerator goDownLater()
    {
        yield return new WaitForSeconds(0.8f);
        up = false;
        down = true;
    }
    IEnumerator goUpLater()
    {
        yield return new WaitForSeconds(0.8f);
        up = true;
        down = false;
    }
}
