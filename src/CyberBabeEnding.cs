/*
 * Plays the conversation clip and times the ending against it. At 12.5 s a large distortion pulse
 * starts, 0.1 s later BootUp switches the monitor off, and at about 18.1 s the current scene
 * reloads. Begin returns the coroutine so callers can yield on it.
 */
using UnityEngine;
using System.Collections;

public class CyberBabeEnding : SingletonMono<CyberBabeEnding> {
	public AudioClip convo;
	public DistortionEffect distortion;

	public static Coroutine Begin() {
		return Instance.StartCoroutine(Instance.RunEnding() );
	}

	IEnumerator DistortionSmall() {
		float timer = 0;
		while ( timer < 1 ) {
			timer += Time.deltaTime * 10;
			timer = Mathf.Clamp01( timer );
			float cos = -Mathf.Cos( timer * Mathf.PI * 2 ) + 1;
			distortion.intensity = cos * 1000;
			yield return null;
		}
	}

	IEnumerator DistortionLarge() {
		float timer = 0;
		while ( timer < 1 ) {
			// At 5x speed the pulse lasts 0.2 s, and the curve goes 0 to 2 and back, so intensity
			// peaks at -4000 halfway through.
			timer += Time.deltaTime * 5;
			timer = Mathf.Clamp01( timer );
			float cos = -Mathf.Cos( timer * Mathf.PI * 2 ) + 1;
			distortion.intensity = cos * -2000;
			yield return null;
		}
	}

	public IEnumerator RunEnding(){
		AudioInstance audio = SoundController.PlaySound( Instance.convo, 1 );
		float switchOffMonitorTime = 12.5f;

		yield return new WaitForSeconds( switchOffMonitorTime );
		StartCoroutine(DistortionLarge() );

		yield return new WaitForSeconds( 0.1f);
		BootUp.SwitchOff();

		float doorCloseTime = 18.0f;
		yield return new WaitForSeconds( doorCloseTime - switchOffMonitorTime );

		Application.LoadLevel(Application.loadedLevel);
	}

}
