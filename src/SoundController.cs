/*
 * PlaySound spawns a configured AudioInstance under this object for each clip. One looping music
 * instance is kept apart and faded each frame toward a target volume. Two listener objects, one
 * active at a time, switch audio between distorted and plain output, and ToggleMute fades only the
 * music.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundController : SingletonMono<SoundController> {
	const float MusicVolume = 0.2f;

	public AudioInstance audioInstancePrefab;
	public AudioClip click;
	public AudioClip[] clientKeyTaps;
	public AudioClip introSting;
	public AudioClip[] keyboardShort;
	public AudioClip[] keyboardMedium;
	public AudioClip[] keyboardLong;
	public AudioClip inGameSound;
	public AudioClip ambience;
	public AudioClip Switch;
	public AudioClip happySound;
	public AudioClip sadSound;
	public AudioClip voiceChatCompleteDisatisfied;
	public AudioClip voiceChatCompleteSatisfied;
	public AudioClip voiceWelcome;
	public AudioClip voiceEndingGoodJob;
	public AudioClip voiceEndingBadJob;

	bool musicMute = false;

	public GameObject distortedListener;
	public GameObject undistortedListener;

	AudioInstance music;
	public float targetMusicVolume = 0.3f;
	public float currentMusicVolume = 0.3f;
	public bool musicPlaying = true;

	List<AudioInstance> instances = new List<AudioInstance>();

	void Awake(){
		music = PlaySound(  Instance.inGameSound, 0.3f, 1, true);
		// Removing the music from the effects list leaves the music field as its only owner.
		instances.Remove( music );
		// This first call still uses the 0.3 field defaults; the 0.2 constant set next takes
		// effect from the first Update.
		RunMusic();
		currentMusicVolume = SoundController.MusicVolume;
		targetMusicVolume = SoundController.MusicVolume;
		SwitchToUnDistorted();
	}

	public static void SwitchToDistorted() {
		Instance.distortedListener.SetActive( true );
		Instance.undistortedListener.SetActive( false );
	}

	public static void SwitchToUnDistorted() {
		Instance.distortedListener.SetActive( false );
		Instance.undistortedListener.SetActive( true );
	}

	void Update() {
		RunMusic();
	}

	void RunMusic() {
		// Volume moves at 0.3 per second without overshooting, so fading from 0 to 0.2 takes about
		// 0.67 s.
		if ( currentMusicVolume > targetMusicVolume ) {
			currentMusicVolume -= Time.deltaTime * 0.3f;
			currentMusicVolume = Mathf.Max( targetMusicVolume, currentMusicVolume );
		} else if ( currentMusicVolume < targetMusicVolume ) {
			currentMusicVolume += Time.deltaTime * 0.3f;
			currentMusicVolume = Mathf.Min( targetMusicVolume, currentMusicVolume );
		}

		music.audio.volume = currentMusicVolume;

		// Keeps playback in step with musicPlaying, which LoadBar and TechNeckEnding set to start
		// or stop the music.
		if ( musicPlaying && !music.audio.isPlaying ) {
			music.audio.Play();
		} else if ( !musicPlaying && music.audio.isPlaying ) {
			music.audio.Stop();
		}
	}

	public static AudioInstance PlaySound( AudioClip clip , float volume ) {
		return PlaySound( clip, volume, 1 );
	}

	public static AudioInstance PlaySound( AudioClip clip , float volume , float pitch , bool loop = false) {
		// A null clip logs an error and returns null, so callers get a null instance back.
		if ( clip == null ) {
			Debug.LogError( "Null audio clip" );
			return null;
		}
		AudioInstance instance = Instantiate(Instance.audioInstancePrefab) as AudioInstance;
		instance.audio.clip = clip;
		instance.audio.pitch = pitch;
		instance.audio.volume = volume;
		instance.audio.loop = loop;
		instance.transform.SetParent( Instance.transform );
		instance.audio.Play();
		Instance.instances.Add(  instance );
		return instance;
	}

	public static AudioInstance PlaySound( AudioClip[] clips , float volume , float pitch , bool loop = false ) {
		if ( clips.Length == 0 ) {
			return null;
		}
		// The int overload of Random.Range excludes the max, so any index from 0 to Length - 1 can
		// be picked.
		return PlaySound( clips[Random.Range(0, clips.Length )], volume, pitch, loop );
	}

	public void ToggleMute() {
		musicMute = !musicMute;
		if (musicMute) {
			targetMusicVolume = 0;

		} else {
			targetMusicVolume = SoundController.MusicVolume;

		}
	}
}
