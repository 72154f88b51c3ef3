/*
 * When the Player enters a StartMovement-tagged trigger, starts the boss moving and, while
 * count_Die is under 3, an attack; BackColliderFlag blocks re-entry until the attack or,
 * otherwise, a three-second timer clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossTrigger : MonoBehaviour {

	public bool BackColliderFlag;
	public float offTime = 6f;
    void Start ()
    {
		
    }
	
	
	void Update ()
    {
		
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && gameObject.tag == "StartMovement" && !BackColliderFlag)
        {
			BackColliderFlag = true;
			BossMovement.instance.isStartMovement = true;
            if (BossFight.instance.count_Die < 3)
            {
                BossMovement.instance.attackMode();
            }
            else
            {
                StartCoroutine(resetTriggerFlag());
            }
        }

    }

    IEnumerator resetTriggerFlag()
    {
        yield return new WaitForSeconds(3f);
        BackColliderFlag = false;
    }

}
