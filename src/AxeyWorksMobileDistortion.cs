/*
 * Each frame nudges the material's _WaveAndDistance x up and y down by the same random step scaled
 * by its w, so the distortion drifts.
 */
using UnityEngine;

public class AxeyWorksMobileDistortion : MonoBehaviour
{
    Material Material;
    
	// Use this for initialization
	void Start ()
    {
        // Renderer.material gives this object its own material instance, so the edits don't reach
        // other renderers.
        Material = GetComponent<Renderer>().material;	
	}
	
	void Update ()
    {
        Vector4 waveAndDistance;
        float waveSpeed;
        float offset;

        waveAndDistance = Material.GetVector("_WaveAndDistance");
        waveSpeed = waveAndDistance.w;
        offset = Time.deltaTime * 0.1f * waveSpeed * Random.value;
        waveAndDistance.x += offset;
        waveAndDistance.y -= offset;
        Material.SetVector("_WaveAndDistance", new Vector4(waveAndDistance.x, waveAndDistance.y, waveAndDistance.z, waveAndDistance.w));
    }
}
