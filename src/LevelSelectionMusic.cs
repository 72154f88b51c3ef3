/*
 * Handles level selection audio: a looping music source set up in Awake and silenced in Start,
 * plus click and star sounds that respect the sound-off setting.
 */
using UnityEngine;

public class LevelSelectionMusic : MonoBehaviour {
	public static LevelSelectionMusic instance;
	public AudioClip[] musics;
	[Space]
	public AudioClip buttonSound;
	public AudioClip starCollectedSound;
	[Space]
	public AudioSource buttonAudioSource;

	const string		musicName = "BgMusic2";
	AudioSource		musicAudio;

	void Awake(){
		instance = this;
		musicAudio = gameObject.GetComponent<AudioSource>();
		musicAudio.loop = true;
		musicAudio.volume = 1f;
	}

	void Start() {
		if (!SoundManager.IsMusicOff()) {
			musicAudio.volume = 0f;
			musicAudio.Stop();
		} else {
			musicAudio.volume = 0f;
		}
	}
		
	void Update() {
	}
		
	public void ButtonSound(){
		if (SoundManager.IsSoundOff()) {
			return;
		}
		// If the dedicated source is busy, the click goes through SoundManager, so rapid taps are
		// still heard.
		if (buttonAudioSource.isPlaying) {
			SoundManager.PlaySfx ("button");
		} else {
			buttonAudioSource.PlayOneShot (buttonSound);
		}
	}

	public void StarCollectButtonSound(){
		if (SoundManager.IsSoundOff()) {
			return;
		}
		buttonAudioSource.PlayOneShot (starCollectedSound);
	}

	void OnDisable() {
	}
}
