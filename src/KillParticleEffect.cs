using UnityEngine;

/// <summary>
/// Self-destructs timeToKill seconds after spawning, typically for one-shot particles.
/// </summary>
public class KillParticleEffect : MonoBehaviour
{
    public int timeToKill = 3;

    void Awake() {
        Destroy(gameObject, timeToKill);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
