/*
 * Handles this object's death and win moments. A first contact with a "dead"-tagged collider runs
 * a timed fall sequence that ends in game over. Update fires the win effect once when the level
 * completes. isLattuHit is static, so every script reading it sees this state, and Start clears
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LattuCollision : MonoBehaviour
{

    public static LattuCollision instance;
    public static bool isLattuHit;
    private bool playerFalseFlag;
    private bool timerActiveFlag;
    private bool timerActiveFlag2;
    private bool winEffectFlag;

    void Awake() {
        instance = this;
    }

    void Start()
    {
        isLattuHit = false;
        timerActiveFlag = false;
        timerActiveFlag2 = false;
        if (!GameManager.instance.isBossLevel) {
            AllEssentialReferences.instance.winEffectPrefab.gameObject.SetActive(false);
        }
        else {
            AllEssentialReferences.instance.winEffectPrefab.gameObject.SetActive(false);
        }
        winEffectFlag = false;
    }

    // Update is called once per frame
    void Update()
    {
        // winEffectFlag makes this fire only once, even though isLevelComplete stays true over
        // many frames.
        if (MovementController.instance.isLevelComplete && !winEffectFlag) {
            winEffectFlag = true;
            LevelCompleteWinEffect();
        }
        if (EnergyLevel.energyTimeOut) {
            if (gameObject.transform.GetComponent<Rigidbody>().velocity.z <= 2) {

            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "dead" && !isLattuHit) {
                isLattuHit = true;
                // isLattuHit is set before the coroutine starts, so further contacts can't launch
                // a second game-over sequence.
                StartCoroutine(fallAndGameOver());
        }
    }

    /// <summary>
    /// The sequence is fall effect, a 0.2 s pause, death camera, player velocity zeroed and force
    /// flag set, then 0.75 s more. Game over arrives about 0.95 s after the hit.
    /// </summary>
    IEnumerator fallAndGameOver() {
        MovementController.instance.playerFallEffect(1);
        yield return new WaitForSeconds(0.2f);
        CamController.instance.dieCamEffect();
        MovementController.instance.playerRig.velocity = Vector3.zero;
        MovementController.instance.addForceFlag = true;
        yield return new WaitForSeconds(0.75f);
        GameManager.instance.GameOver();
    }

    void OnCollisionStay(Collision collision) {
        if (collision.gameObject.tag == "dead") {
            // Keeps the flag set while contact lasts; it never starts the sequence itself.
            isLattuHit = true;
        }
    }

    private void LevelCompleteWinEffect() {
        Vector3 effectPosition = AllEssentialReferences.instance.winEffectPrefab.transform.position;
        Quaternion effectRotation = AllEssentialReferences.instance.winEffectPrefab.transform.rotation;
        // The camera's pose replaces the prefab's own pose read above. The effect is placed 4
        // units along world Z from the camera, not along its view, and faces the same way.
        effectPosition = AllEssentialReferences.instance.mainCamera.transform.position;
        effectRotation = AllEssentialReferences.instance.mainCamera.transform.rotation;
        effectPosition.z += 4;
        AllEssentialReferences.instance.winEffectPrefab.transform.position = effectPosition;
        AllEssentialReferences.instance.winEffectPrefab.transform.rotation = effectRotation;

        AllEssentialReferences.instance.winEffectPrefab.gameObject.SetActive(true);
    }
}
