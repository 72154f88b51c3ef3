/*
 * Runs a one-time topSpeed step when the player enters this trigger while time is scaled on early
 * levels. On the first entry with timeScaleSpeed not equal to 1 and playingLevelNum at most 3, it
 * reads the player's MovementController topSpeed into OrgTopSpeed, assigns that value back and
 * sets hitFlag so later entries are ignored. Awake publishes the most recently awakened instance
 * through the static instance field.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour
{
    public static TriggerScript instance = null;

    private bool hitFlag;

    private int OrgTopSpeed;

    [HideInInspector]
    public bool resetTimeScaleFlag;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        hitFlag = false;
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && !hitFlag)
        {
            if (TimeScaleTriggerScript.timeScaleSpeed != 1f && LevelManager.instance.playingLevelNum <= 3)
            {
                Rigidbody playerBody = MissedOppDashEffect.instance.Player.gameObject.GetComponent<Rigidbody>();
                OrgTopSpeed = MissedOppDashEffect.instance.Player.gameObject.GetComponent<MovementController>().topSpeed;
            }
            if (TimeScaleTriggerScript.timeScaleSpeed != 1f && LevelManager.instance.playingLevelNum <= 3)
            {
                hitFlag = true;
                MissedOppDashEffect.instance.Player.gameObject.GetComponent<MovementController>().topSpeed = OrgTopSpeed;
            }
        }
    }
}
