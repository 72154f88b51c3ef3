/*
 * Stores the most recently awakened instance in a static field so other scripts can play the
 * select or unlock clip as one-shots through one shared AudioSource.
 */
using UnityEngine;

public class PlayerSelectionSound : MonoBehaviour
{
    public static PlayerSelectionSound instance;
    public AudioClip unlockButtonSound;
    public AudioClip selectButtonSound;
    public AudioSource buttonAudioSource;

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void ButtonSound()
    {
        buttonAudioSource.PlayOneShot(selectButtonSound);
    }

    public void UnlockButtonSound()
    {
        buttonAudioSource.PlayOneShot(unlockButtonSound);
    }
}
