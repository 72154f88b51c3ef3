/*
 * Plays a seagull sound once, when an object tagged Player enters the trigger of this object
 * tagged prop2.
 */
using UnityEngine;

public class Seagull_Sound : MonoBehaviour
{
    bool triggerFlag;
    void Start()
    {
        triggerFlag = false;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && this.gameObject.tag == "prop2")
        {
            // The flag is never cleared after the first hit, so later entries stay silent for this
            // object's lifetime.
            if (!triggerFlag)
            {
                triggerFlag = true;
                // When the effects source is already playing, the clip goes through the background
                // one-shot call instead of PlaySfx.
                if (SoundManager.instance.soundFx.isPlaying)
                {
                    SoundManager.PlayBgAudioOneShot("Seagull 003");
                }
                else
                {
                    SoundManager.PlaySfx("Seagull 003");
                }
            }

        }
    }
}
