/*
 * Replays a light's intensity from a curve each time the object is enabled, stretching curve time
 * by GraphTimeMultiplier and scaling output by GraphIntensityMultiplier.
 */
using UnityEngine;

public class ExplosionsLightCurves : MonoBehaviour
{

    public AnimationCurve LightCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public float GraphTimeMultiplier = 1;
    public float GraphIntensityMultiplier = 1;

    bool canUpdate;
    float startTime;
    Light lightSource;


    void Awake()
    {
        lightSource = GetComponent<Light>();
        lightSource.intensity = LightCurve.Evaluate(0); //Use this incase the light is not activated at the beginning of the demo
    }

    void OnEnable()
    {
        // Restarting the clock on enable lets a reactivated effect replay from curve time zero.
        startTime = Time.time;
        canUpdate = true;
    }

    void Update()
    {
        float timeAlive = Time.time - startTime;

        if (canUpdate)
        {
            float lightIntensity = LightCurve.Evaluate(timeAlive / GraphTimeMultiplier) * GraphIntensityMultiplier;
            lightSource.intensity = lightIntensity;
        }

        // With a multiplier of 2, updates stop after 2 seconds and the last intensity set stays.
        if (timeAlive >= GraphTimeMultiplier)
        {
            canUpdate = false;
            return;
        }
    }
}
