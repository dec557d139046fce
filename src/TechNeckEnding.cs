/*
 * Plays the death clip and stages the ending against it. A small distortion pulse comes at 1.5 s,
 * then blood, a sharp inverted pulse and stopped music at 11.5 s. After the clip ends and 10 s
 * more, the monitor switches off and the scene reloads 0.2 s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TechNeckEnding : GameEnding<TechNeckEnding> {
	public Image blood;
	public AudioClip deathAudio;
	public DistortionEffect distortion;

	public static Coroutine Begin() {
		return Instance.StartCoroutine( Instance.RunEnding() );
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
			// At 20x speed the pulse lasts 0.05 s and peaks at -4000 halfway through.
			timer += Time.deltaTime * 20;
			timer = Mathf.Clamp01( timer );
			float cos = -Mathf.Cos( timer * Mathf.PI * 2 ) + 1;
			distortion.intensity = cos * -2000;
			yield return null;
		}
	}

	public IEnumerator RunEnding(){
		//Death, blood, distortion
		AudioInstance audio = SoundController.PlaySound( Instance.deathAudio, 1 );


		float doorcloseTime = 1.5f;
		yield return new WaitForSeconds( doorcloseTime );
		StartCoroutine(DistortionSmall() );

		float deathTime = 11.5f;
		print("Hey Funny Game");

		// The wait subtracts the 1.5 s already spent, so the blood appears 11.5 s into the clip.
		yield return new WaitForSeconds( deathTime - doorcloseTime );
		blood.gameObject.SetActive( true );
		StartCoroutine(DistortionLarge() );

		SoundController.Instance.musicPlaying = false;
		// 11.5 s of the clip have passed, so this waits for the rest of it; a null clip throws here.
		yield return new WaitForSeconds(audio.audio.clip.length - deathTime );
		print("I told You I was coming!");

		yield return new WaitForSeconds(10);
		BootUp.SwitchOff();

		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(Application.loadedLevel);
	}

}
