/*
 * Drives one opponent vehicle from trigger volumes the player enters, and this object's tag picks
 * the volume's role. A "StartMovement" volume turns the opponent's movement on for offTime seconds
 * and then off. A "DieTime" volume, or level completion, hides the ancestor object whose name
 * matches the opponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementIfTriggered : MonoBehaviour
{
    public OpponentMovement oppMovScript;
    private bool BackColliderFlag;
    private bool FrontColliderFlag;
    private string myVehicleName;
    public float offTime = 6f;
    private float oppRotSpeed;

    void Start()
    {
        BackColliderFlag = false;
        FrontColliderFlag = false;
        // The name is captured once here, and DisableVehicleOpponents finds the vehicle among this
        // object's ancestors by it.
        myVehicleName = oppMovScript.gameObject.name;
        oppRotSpeed = Random.Range(15f, 35f);
    }

    

    void Update()
    {
        if (LevelManager.isLevelComplete)
        {
            DisableVehicleOpponents(); 
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && !BackColliderFlag && gameObject.tag == "StartMovement")
        {
            BackColliderFlag = true;
            oppMovScript.isStartMovement = true;
            StartCoroutine(OffVehicle(offTime));
            GetComponent<BoxCollider>().enabled = false;
        }

        if (hit.gameObject.tag == "Player" && !FrontColliderFlag && gameObject.tag == "DieTime" && !MissedOppDashEffect.instance.missedFlag)
        {
            FrontColliderFlag = true;
            DisableVehicleOpponents();
        }
    }

    void DisableVehicleOpponents()
    {
        // GetComponentsInParent includes this object's own transform, and the activeSelf check
        // makes the repeated calls from Update do nothing once the vehicle is hidden.
        foreach (Transform eachTr in gameObject.GetComponentsInParent<Transform>())
        {
            if (eachTr.gameObject.name == myVehicleName && eachTr.gameObject.activeSelf)
            {
                eachTr.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator OffVehicle(float timeToOff)
    {
        yield return new WaitForSeconds(timeToOff);
        oppMovScript.isStartMovement = false;
    }

}
