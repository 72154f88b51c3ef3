/*
 * Plays the "Take 001" clip once with particles when RollOn.play_playeranimation is set or the
 * level is a boss level. It also shows particles whenever particlesStatus is true.
 * deadAfterSomeTime hides the particles after 1.5 s and clears RollOn.oppRollOnFlag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAnimation: MonoBehaviour
{
    public GameObject animObject;
    public Animation anim;
    public GameObject particles;
    [HideInInspector]
    public bool particlesStatus;
    /// <summary>
    /// Static, so it is shared by every instance: once one plays the clip, none replays until
    /// something clears it.
    /// </summary>
    [HideInInspector]
    public static bool only_Once;
    float count;
    // Use this for initialization
    void Start()
    {
        // Particles are switched off inside the loop, so if anim has no states they stay as placed
        // in the scene.
        foreach (AnimationState state in anim)
        {
            state.speed = 4.8f;
            particles.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While particlesStatus stays true, this starts another hide coroutine every frame.
        if (particlesStatus)
        {
            particles.SetActive(true);
            StartCoroutine(deadAfterSomeTime());
        }
        if (RollOn.play_playeranimation || GameManager.instance.isBossLevel)
        {
            if (!only_Once)
            {
                only_Once = true;
                count += 1;
                anim.Play("Take 001");
                particles.SetActive(true);
                StartCoroutine(deadAfterSomeTime());
            }
            
        }
    }

    IEnumerator deadAfterSomeTime()
    {
        yield return new WaitForSeconds(1.5f);
        particles.SetActive(false);
        RollOn.oppRollOnFlag = false;
    }
}
