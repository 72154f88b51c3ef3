/*
 * Sinks this object straight to Y = yRange, keeping X and Z, over endTime seconds, once at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorrorTreeEffect : MonoBehaviour
{
    public float yRange = -999.0f;
    public float endTime = 1;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HorrorTree());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator HorrorTree() {
        float startTime = Time.time;
        Vector3 toPos = new Vector3(gameObject.transform.position.x, yRange, gameObject.transform.position.z);
        while (Time.time < startTime + endTime) {
            // Lerps from the current position with a growing fraction, so most of the drop happens
            // in the first frames. The line after the loop pins the final spot.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, toPos, (Time.time - startTime) / endTime);
            yield return null;
        }
        gameObject.transform.position = toPos;
    }
}
