/*
 * Shows the mood as a row of slot images. AdjustMood changes the target mood and starts a face
 * pulse. Update, in edit mode too, steps the visible indicator one slot toward the mood every 0.2
 * s with a sound, enables the slots below it and animates the pulses.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MoodMeter : SingletonMono<MoodMeter> {
	public Transform slots;

	public int currentIndicator = 5;
	public int currentMood = 5;
	public Color happyColor = Color.white;
	public Color sadColor = Color.white;

	public Image happyFace;
	public Image sadFace;

	float tickInterval = 0.2f;
	float tickTimer;


	float pulseAmplitude = 0.5f;
	float pulseRate = 3;
	float pulses = 2;
	float pulseHappyTimer = float.PositiveInfinity;
	float pulseSadTimer = float.PositiveInfinity;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Mood is held to 0..9, so at most nine slots are ever lit.
		Instance.currentMood = Mathf.Clamp( Instance.currentMood, 0, 9 );
		if ( Instance.currentMood != currentIndicator ) {
			// tickTimer only grows while the indicator and mood differ. Subtracting the interval
			// keeps any overshoot, and AdjustMood zeroes the timer so the first step waits a full
			// 0.2 s.
			if ( tickTimer > tickInterval ) {
				tickTimer -= tickInterval;
				if ( Instance.currentMood > currentIndicator ) {
					currentIndicator ++;
					SoundController.PlaySound( SoundController.Instance.happySound, 0.4f , 1, false);
				} else if ( Instance.currentMood < currentIndicator ) {
					currentIndicator --;
					SoundController.PlaySound( SoundController.Instance.sadSound, 0.4f, 1, false );
				}
				
				
				float cosine2 = (currentIndicator / 10f) * 0.3f + 1 ;
			} else {
				tickTimer += Time.deltaTime ;
			}
		}


		for ( int x = 0; x < slots.childCount;x ++) {
			if ( x >= currentIndicator ) {
				slots.GetChild( x ).GetComponent<Image>().enabled = false;
			} else {
				slots.GetChild( x ).GetComponent<Image>().enabled = true;
			}

			// Color comes from the slot's position, not from the mood: with 10 slots, slot 0 sits
			// 10% toward happy and slot 9 is fully happy.
			slots.GetChild(x).GetComponent<Image>().color = Color.Lerp( sadColor, happyColor, (x+1) / ( (float)slots.childCount ) );
		}


		// Timers idle at infinity until AdjustMood sets them to 0. At rate 3 with 2 pulses, the
		// face scales from 1 to 1.5 and back twice in 2/3 s, ending exactly at 1.
		if (pulseHappyTimer < pulses) {
			pulseHappyTimer += Time.deltaTime * pulseRate;
			pulseHappyTimer = Mathf.Min(pulseHappyTimer, pulses);

			float cosine = -Mathf.Cos( pulseHappyTimer * Mathf.PI * 2 );
			cosine ++;
			cosine /= 2;
			happyFace.transform.localScale = Vector3.one + Vector3.one * cosine * pulseAmplitude;
		}

		if (pulseSadTimer < pulses) {
			pulseSadTimer += Time.deltaTime * pulseRate;
			pulseSadTimer = Mathf.Min(pulseSadTimer, pulses);
			
			float cosine = -Mathf.Cos( pulseSadTimer * Mathf.PI * 2 );
			cosine ++;
			cosine /= 2;
			sadFace.transform.localScale = Vector3.one + Vector3.one * cosine * pulseAmplitude;
		}

	}

	public static void AdjustMood( int adjustment ) {
		if ( adjustment > 0 ) {
			Instance.pulseHappyTimer = 0;
		}

		if ( adjustment < 0 ) {
			Instance.pulseSadTimer = 0;
		}

		Instance.tickTimer = 0;

		Instance.currentMood += adjustment;
	}
}
