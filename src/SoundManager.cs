/*
 * Plays music, looping background audio and one-shot effects through three AudioSources that Awake
 * adds to a single surviving instance: musicAudio, bgAudio and soundFx. The static entry points
 * look up a clip by name in the musics or sounds array and send it to one of those sources,
 * returning early when there is no instance or when the matching PlayerPrefs switch is off. The
 * on/off switches are read from PlayerPrefs on every check, and Start and the two toggles turn
 * them into source volumes. LateUpdate runs volume fades on musicAudio while other code sets
 * fadeOutSound or fadeInSound.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

//	audio managers
	public AudioClip[] musics;
	public AudioClip[] sounds;
	/// <summary>
	/// Set by the first SoundManager to wake; any later copy destroys itself, so every static call
	/// goes through that first object.
	/// </summary>
	public static SoundManager instance;
	
	[HideInInspector]
	public AudioSource musicAudio;
	private AudioSource bgAudio;
	[HideInInspector]
	public AudioSource soundFx;
	
	public const string startingMusicName = "level_starting";
	public const string loadingMusicName = "loading_complete";
	public const string musicName = "BgMusic4";

	/// <summary>
	/// A key that was never written reads as SOUND_ON, and the same holds for the music key below.
	/// </summary>
	private const string SOUND_PREF_KEY = "SoundPreference";
	private const int SOUND_OFF = 0;
	private const int SOUND_ON = 1;

	private const string MUSIC_PREF_KEY = "MusicPreference";
	private const int MUSIC_OFF = 0;
	private const int MUSIC_ON = 1;

	[HideInInspector]
	public bool fadeOutSound, fadeInSound;

	/// <summary>
	/// The return after Destroy stops a duplicate from adding AudioSources to an object that is
	/// about to be removed.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			
			instance = this;
			DontDestroyOnLoad(gameObject);
			
		} else {
			
			Destroy(gameObject);

			return;
			
		}
		
		// The volumes set here are overwritten in Start from the stored switches.
		bgAudio = gameObject.AddComponent<AudioSource>();
		bgAudio.loop = true;
		bgAudio.volume = 1f;
		
		musicAudio = gameObject.AddComponent<AudioSource>();
		musicAudio.loop = true;
		musicAudio.volume = 1f;
		
		soundFx = gameObject.AddComponent<AudioSource>();

	}
	
	/// <summary>
	/// The music switch controls only musicAudio, while the sound switch controls both bgAudio and
	/// soundFx.
	/// </summary>
	void Start() 
	{
		fadeInSound = fadeOutSound = false;

		if (IsMusicOff()) 
		{
			musicAudio.volume = 0f;
		}
		else 
		{
			musicAudio.volume = 1f;
		}

		if (IsSoundOff()) 
		{
			bgAudio.volume = 0f;
			soundFx.volume = 0f;
		}
		else
		{
			bgAudio.volume = 1f;
			soundFx.volume = 1f;
		}
	}
	
	/// <summary>
	/// These static volume properties read instance with no null check, so a SoundManager must
	/// already exist.
	/// </summary>
	public static float BgAudioVolume 
	{
		get 
		{ 
			return instance.bgAudio.volume; 
		}
		set 
		{ 
			instance.bgAudio.volume = value; 
		}
	}
	
	public static float MusicVolume 
	{
		get 
		{ 
			return instance.musicAudio.volume; 
		}
		set 
		{ 
			instance.musicAudio.volume = value; 
		}
	}
	
	public static float SoundVolume 
	{
		get 
		{ 
			return instance.soundFx.volume; 
		}
		set 
		{ 
			instance.soundFx.volume = value; 
		}
	}
	
	/// <summary>
	/// The clip overloads skip the instance and sound-off checks; when sound is off, soundFx volume
	/// is 0, so the one-shot is silent.
	/// </summary>
	public static void PlaySfx(AudioClip clip)
	{
		instance.PlaySound(clip, instance.soundFx);
	}
	
	/// <summary>
	/// The scale is SoundVolume times volume, so 1 × 0.5 gives 0.5, and the source's own volume
	/// applies on top of that.
	/// </summary>
	public static void PlaySfx(AudioClip clip, float volume)
	{
		instance.PlaySound(clip, instance.soundFx, volume);
	}
	
	public static void PlaySfx(string nameSound)
	{
		if (instance == null)
		{	
			Debug.Log("No SoundManager found");
			
			return;
		}

		if (IsSoundOff()) {
			return;
		}
	
		// Only reached when sound is on, so restoring volume 1 here also undoes the 0 that
		// SoundSettings.Start sets.
		SoundVolume = 1f;

		instance.PlaySound(nameSound, instance.sounds, instance.soundFx);
	}
	
	/// <summary>
	/// Has no switch check, so background audio can be stopped even while sound is off.
	/// </summary>
	public static void StopBgAudio(string nameBgAudio)
	{
		if (instance == null) 
		{
			Debug.Log("No SoundManager Found");

			return;
		}

		instance.StopMusic(nameBgAudio, instance.musics, instance.bgAudio);
	}

	/// <summary>
	/// Returns early while music is off, so music that ToggleMusic paused stays paused rather than
	/// stopped.
	/// </summary>
	public static void StopMusic(string nameMusic)
	{
		if (instance == null) 
		{
			Debug.Log("No SoundManager Found");

			return;
		}

		if (IsMusicOff()) {
			return;
		}
		
		instance.StopMusic(nameMusic, instance.musics, instance.musicAudio);
	}
	
	public static void PlayMusic(string nameMusic)
	{
		if (instance == null) 
		{
			Debug.Log("No SoundManager found");
			
			return;
		}

		if (IsMusicOff()) {
			return;
		}
		
		instance.PlayMusic(nameMusic, instance.musics, instance.musicAudio);
	}
	
	/// <summary>
	/// Has no sound-off check; whether it is heard depends on bgAudio.volume, which is 0 while
	/// sound is off.
	/// </summary>
	public static void PlayBgAudio(string nameMusic)
	{
		if (instance == null) 
		{
			Debug.Log ("No SoundManager found");
			
			return;
		}
		
		instance.PlayMusic(nameMusic, instance.musics, instance.bgAudio);
	}

	/// <summary>
	/// Searches sounds, not musics, and plays a one-shot on bgAudio, so it layers over any looping
	/// clip that is playing.
	/// </summary>
	public static void PlayBgAudioOneShot(string nameMusic)
	{
		if (instance == null) 
		{
			Debug.Log ("No SoundManager found");
			
			return;
		}

		if (IsSoundOff()) {
			return;
		}

		instance.PlaySound(nameMusic, instance.sounds, instance.bgAudio);
	}

	/// <summary>
	/// The first clip whose name matches exactly wins; if none matches, a message is logged and
	/// nothing plays.
	/// </summary>
	void PlaySound(string name, AudioClip[] pool, AudioSource audio)
	{
		foreach (AudioClip clip in pool)
		{
			if (clip.name == name)
			{
				PlaySound(clip, audio);
				return;
			}
		}
		
		Debug.Log("No audio found, check the name correctly");
		
		return;
	}
	
	/// <summary>
	/// Every match stops the source, whatever clip it is actually playing; an unknown name does
	/// nothing and logs nothing.
	/// </summary>
	void StopMusic(string name, AudioClip[] pool, AudioSource audio)
	{
		foreach (AudioClip clip in pool)
		{
			if (clip.name == name)
			{
				StopMusic(clip, audio);
			}
		}
		
	}
	
	void PlayMusic(string name, AudioClip[] pool, AudioSource audio)
	{
		foreach (AudioClip clip in pool)
		{
			if (clip.name == name)
			{
				PlayMusic(clip, audio);
				return;
			}
		}
		
		Debug.Log("No audio found, check the name correctly");
		
		return;
	}
	
	void StopMusic(AudioClip clip, AudioSource audioOut)
	{
		if (audioOut.isPlaying == true) {
			audioOut.Stop();
		}
	}
	
	/// <summary>
	/// Assigning a clip and calling Play restarts the source from the beginning, even if that same
	/// clip was playing.
	/// </summary>
	void PlayMusic(AudioClip clip, AudioSource audioOut)
	{
		audioOut.clip = clip;
		audioOut.Play();
	}
	
	void PlaySound(AudioClip clip, AudioSource audioOut)
	{
		// The source volume also scales a one-shot, and Start and ToggleSound keep both at 1 or 0,
		// so the result is full volume or silence.
		audioOut.PlayOneShot(clip, SoundVolume);
	}

	void PlaySound(AudioClip clip, AudioSource audioOut, float volume)
	{
		audioOut.PlayOneShot(clip, SoundVolume * volume);
	}

	/// <summary>
	/// Plays through LevelSelectionMusic's source rather than one of this manager's own.
	/// </summary>
	public void ButtonSound()
	{
		if (IsSoundOff()) {
			return;
		}

		LevelSelectionMusic.instance.buttonAudioSource.PlayOneShot(LevelSelectionMusic.instance.buttonSound);
	}

	
	/// <summary>
	/// The Lerp factor 0.5 × unscaledDeltaTime closes that fraction of the gap each frame; at 60
	/// fps it is about 0.0083, so volume 1 drops to about 0.99. Unscaled time keeps fades running
	/// while Time.timeScale is 0. The fade-out aims at 0.01, which is below the 0.05 cut-off, so it
	/// ends by snapping to 0.
	/// </summary>
	void LateUpdate()
	{
		if (fadeOutSound && !IsMusicOff()) 
		{
			fadeInSound = false;
			MusicVolume = Mathf.Lerp (MusicVolume, 0.01f, .5f * Time.unscaledDeltaTime);
			if (MusicVolume < 0.05f) 
			{
				fadeOutSound = false;
				MusicVolume = 0f;
			}
		}

		if (fadeInSound) 
		{
			// A fade-in advances only after game over or level completion; until then fadeInSound
			// stays set and waits.
			if (GameManager.instance.gameOverFlag || MovementController.instance.isLevelComplete) 
			{
				if (!IsMusicOff())
				{
					fadeOutSound = false;
					MusicVolume = Mathf.Lerp (MusicVolume, 1f, .5f * Time.unscaledDeltaTime);
					if (MusicVolume > 0.95f) 
					{
						fadeInSound = false;
						MusicVolume = 1f;
					}
				}

			}
		}
	}
	
	/// <summary>
	/// A missing key counts as on, because the default is SOUND_ON.
	/// </summary>
	public static bool IsSoundOff() {

		return PlayerPrefs.GetInt(SOUND_PREF_KEY, SOUND_ON) == SOUND_OFF;
	}
	
	public static bool IsMusicOff() {

		return PlayerPrefs.GetInt(MUSIC_PREF_KEY, MUSIC_ON) == MUSIC_OFF;
	}

	/// <summary>
	/// Pauses rather than stops, so playback resumes from the same position; music that never
	/// started while off starts now.
	/// </summary>
	public void ToggleMusic() {

		// The switch is written before PlayMusic is called because PlayMusic returns early while
		// music is off. If music was off at every earlier PlayMusic call, no clip was ever
		// assigned, so musicName is started here.
		if (IsMusicOff()) {
			PlayerPrefs.SetInt(MUSIC_PREF_KEY, MUSIC_ON);
			musicAudio.UnPause();
			if (musicAudio.clip == null) {
				PlayMusic(musicName);
			}
		} else {
			PlayerPrefs.SetInt(MUSIC_PREF_KEY, MUSIC_OFF);
			musicAudio.Pause();
		}
	}
	
	/// <summary>
	/// Changes the volume of both effects sources, soundFx and bgAudio.
	/// </summary>
	public void ToggleSound() {
		// Sets the stored switch and both effect volumes together, so they agree the way Start
		// leaves them.
		if (IsSoundOff()) {
			PlayerPrefs.SetInt(SOUND_PREF_KEY, SOUND_ON);
			SoundVolume = 1f;
			BgAudioVolume = 1f;
		} else {
			PlayerPrefs.SetInt(SOUND_PREF_KEY, SOUND_OFF);
			SoundVolume = 0f;
			BgAudioVolume = 0f;
		}
	}

	/// <summary>
	/// Mute is separate from volume, so muted sources keep their volume values.
	/// </summary>
	void SetMuteSound(bool muteStatus)
	{
		bgAudio.mute = muteStatus;
		soundFx.mute = muteStatus;
	}
}
