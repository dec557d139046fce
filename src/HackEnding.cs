/*
 * Runs the hack ending as two coroutines. One flickers the distortion and routes audio through the
 * distorted listener for 5.5 s. The other logs failures through DailyRecord, with shrinking gaps,
 * until the fail count equals 100. In the editor, pressing Space starts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HackEnding : SingletonMono<HackEnding> {
	public List<Texture2D> distortionTextures;
	public AudioClip convo;
	public DistortionEffect distortion;


	void Awake() {
		distortion.enabled = false;
	}

	void Update (){
		if (Input.GetKeyDown(KeyCode.Space) && Application.isEditor) {
			Begin();
		}
	}



	public static Coroutine Begin() {
		Instance.StartCoroutine( Instance.RunDistortion() );
		// Only the points coroutine is returned, so a caller yielding on Begin waits for the fail
		// count and not for the distortion.
		return Instance.StartCoroutine( Instance.RunPoints() );
	}

	public IEnumerator RunPoints() {

		print("Run Ending " + gameObject);
		int index = 0;

		float wait = 0.55f;

		while ( DailyRecord.Instance.fails != 100 ) {		
			DailyRecord.Fail();
			// The gap shrinks by 0.035 s per fail, from 0.515 s after the first fail down to the
			// 0.002 s floor from the sixteenth fail on.
			wait -= 0.035f;
			wait = Mathf.Max(0.002f, wait);
			yield return new WaitForSeconds( wait );
			
		}
	}

	public IEnumerator RunDistortion(){
		print("Run Ending " + gameObject);
		distortion.enabled = true;
		int index = 0;
		
		SoundController.SwitchToDistorted();

		float texTimer = 0;

		float timer = 0;

		while (timer < 5.5f ) {
			index += Random.Range(1, 13);
			index %= distortionTextures.Count;

			// Every 0.1 s the current random index picks a new texture and the intensity flips
			// sign, which makes the flicker.
			if ( texTimer > 0.1f ) {
				distortion.distortionTexture = distortionTextures[index];
				distortion.intensity = -distortion.intensity;
				texTimer -= 0.1f;
			}

			timer += Time.deltaTime;
			texTimer += Time.deltaTime;
			yield return null ;
		}
		
		SoundController.SwitchToUnDistorted();
		
		distortion.enabled = false;

	}
}
