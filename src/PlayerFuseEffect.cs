/*
 * Records the model's starting local scale in Start and caps growth at twice that scale.
 * IncreaseSize animates the scale toward a target over a quarter second in a coroutine, replacing
 * any coroutine already running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFuseEffect : MonoBehaviour
{
    public GameObject playerModel;

    private float fuzeSizeMultiplier = 0.08f;
    private float increaseSizeTime = 0.25f;

    private Vector3 plrOrgSize;
    /// <summary>
    /// Double the starting scale, so a model that starts at (1,1,1) grows to at most (2,2,2).
    /// </summary>
    private Vector3 plrMaxSize;

    private Coroutine increaseSizeCoroutine;

    // Start is called before the first frame update
    void Start()
    {
        plrOrgSize = playerModel.transform.localScale;
        plrMaxSize = plrOrgSize * 2;

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Opponent")
        {
            if (gameObject.tag == "Player")
            {
            }
        }
    }

    public void IncreaseSize(Vector3 targetSize)
    {
        // Stopping the previous run keeps two interpolations from writing the scale in the same
        // frame. The new run starts from whatever scale the old one had reached.
        if (increaseSizeCoroutine != null)
        {
            StopCoroutine(increaseSizeCoroutine);
        }

        increaseSizeCoroutine = StartCoroutine(IncreaseSizeCoroutine(targetSize));
    }

    IEnumerator IncreaseSizeCoroutine(Vector3 targetSize)
    {
        Vector3 originalSize = playerModel.transform.localScale;
        float timeFrac = 0;

        while (timeFrac <= increaseSizeTime)
        {
            timeFrac += Time.deltaTime;

            // Interpolation continues only while every axis is below the cap. Once any axis
            // reaches it, the scale snaps to plrMaxSize, and that holds for the rest of the loop.
            if (playerModel.transform.localScale.x < plrMaxSize.x &&
                playerModel.transform.localScale.y < plrMaxSize.y &&
                playerModel.transform.localScale.z < plrMaxSize.z)
            {
                // The fraction can pass 1 on the last step, for example 0.26 / 0.25 = 1.04, but
                // Vector3.Slerp clamps t to the range 0 to 1.
                playerModel.transform.localScale = Vector3.Slerp(originalSize, targetSize, timeFrac / increaseSizeTime);
            }
            else
            {
                playerModel.transform.localScale = plrMaxSize;
            }

            yield return new WaitForEndOfFrame();
        }

    }


    protected virtual void FixHeight()
    {
        // Sets the local Y position equal to the Y scale and keeps X and Z.
        playerModel.transform.localPosition = new Vector3(playerModel.transform.localPosition.x, playerModel.transform.localScale.y, playerModel.transform.localPosition.z);
    }
}
