/*
 * Drives the sound and music buttons of a settings screen. Start silences effects, stops the named
 * music and sets each sprite from the stored switches. Each click handler reads the switch before
 * the SoundManager toggle flips it, so the sprite shows the new state.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour {

	public UnityEngine.UI.Image soundButton;
	public UnityEngine.UI.Image musicButton;

	[Space]
	public Sprite soundOn;
	public Sprite soundOff;
	[Space]
	public Sprite musicOn;
	public Sprite musicOff;

	void Start () 
	{
		if (SoundManager.instance != null) 
		{
			// Sets only soundFx volume; StopMusic does nothing if music is already switched off.
			SoundManager.SoundVolume = 0;
			SoundManager.StopMusic(SoundManager.musicName);
		}
	
		UpdateSettingsButton ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a live SoundManager.instance; music currently off means the button now shows musicOn.
	/// </summary>
	public void musicSwitchClicked()
	{
		if (SoundManager.IsMusicOff()) {
			musicButton.sprite = musicOn;
			print("Music On!!");
		} else {
			musicButton.sprite = musicOff;
			print("Music Off!!");
		}
		
		SoundManager.instance.ToggleMusic ();
	}

	public void soundSwitchClicked()
	{
		if (SoundManager.IsSoundOff()) {
			soundButton.sprite = soundOn;
			print("Sound On!!");
		} else {
			soundButton.sprite = soundOff;
			print("Sound Off!!");
		}
		
		SoundManager.instance.ToggleSound ();
	}

	void UpdateSettingsButton()
	{
		if (!SoundManager.IsMusicOff()) {
			musicButton.sprite = musicOn;
		} else {
			musicButton.sprite = musicOff;
		}
		if (!SoundManager.IsSoundOff()) {
			soundButton.sprite = soundOn;
		} else {
			soundButton.sprite = soundOff;
		}
	}

}
