/*
 * Publishes, in Awake, a static reference to the bike and rider objects assigned here, so other
 * scripts can reach them.
 */
using UnityEngine;

public class BikeRefHolder : MonoBehaviour
{
    public static BikeRefHolder instance;
    public GameObject BikeRotate, PlayerMainBody, character_Mesh, Dummy, bike_Chain, motorCycleRef, motorCycle_frontWheel,motorCycle_rearWheel, chainParticles;

    private void Awake()
    {
        instance = this;
    }
}
