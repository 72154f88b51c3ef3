/*
 * Starts the player's fall once when its front collider enters a zone tagged fallingDown.
 */
using UnityEngine;

public class PlayerFallEffect : MonoBehaviour {

    [SerializeField] private GameObject playerMainCollider;
    [SerializeField] private GameObject FrontWheelCollider;

    private bool triggerFlag;

    void Start()
    {
        triggerFlag = false;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "fallingDown" && gameObject.tag == "PlayerFrontCollider" && !triggerFlag)
        {
            // triggerFlag is set first so the fall starts only once; the player's own sphere
            // collider, main box collider and front wheel collider are then disabled and the smoke
            // particle hidden.
            triggerFlag = true;
            MovementController.instance.playerFallEffect(1);
            GetComponent<SphereCollider>().enabled = false;
            playerMainCollider.GetComponent<BoxCollider>().enabled = false;
            FrontWheelCollider.GetComponent<SphereCollider>().enabled = false;
            MovementController.instance.smokeParticle.SetActive(false);
        }
    }
}
