/*
 * Keeps running counts of successes and failures and shows each change as a short UI pop. The
 * counter text jumps to 1.5x scale and its icon flashes white, then both ease back over half a
 * second while a happy or sad sound plays. The static Success and Fail methods start this
 * animation on the singleton instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyRecord : SingletonMono<DailyRecord> {

	public int successes = 0;
	public int fails = 0;

	public Text successText;
	public Text failText;

	public Image successImage;
	public Image failImage;

	Color defaultColor;
	Vector3 defaultScale;

	/// <summary>
	/// Both images ease back to the success image's starting color, and every pop shrinks back to
	/// the success text's starting scale, so the fail widgets return to these same values.
	/// </summary>
	void Awake() {
		defaultColor = successImage.color;
		defaultScale = successText.transform.localScale;
		successText.text = successes + "";
		failText.text = fails + "";
	}

	float fadeSpeed = 2;

	public static void Success() {
		Instance.StartCoroutine( Instance.RunSuccess() );
	}


	IEnumerator RunSuccess() {
		successImage.color = Color.white;
		successes++;
		successText.text = successes + "";
		successText.transform.localScale = defaultScale *1.5f;

		SoundController.PlaySound( SoundController.Instance.happySound, 0.5f );


		float timer = 0;
		while ( timer < 1 ) {
			// Yielding before advancing keeps the full pop on screen for one frame, and with
			// fadeSpeed 2 the timer reaches 1 after 0.5 s.
			yield return null;
			timer += Time.deltaTime * fadeSpeed;
			timer = Mathf.Clamp01( timer );
			successText.transform.localScale = Vector3.Lerp( defaultScale * 1.5f, defaultScale , timer );
			successImage.color = Color.Lerp( Color.white, defaultColor, timer );

		}

	}



	public static void Fail() {
		Instance.StartCoroutine( Instance.RunFail() );
	}
	IEnumerator RunFail() {
		fails++;
		failText.text = fails + "";
		failImage.color = Color.white;

		failText.transform.localScale = defaultScale *1.5f;
		SoundController.PlaySound( SoundController.Instance.sadSound, 0.5f );

		float timer = 0;
		while (timer < 1) {
			yield return null;
			timer += Time.deltaTime * fadeSpeed;
			timer = Mathf.Clamp01( timer );
			failText.transform.localScale = Vector3.Lerp( defaultScale * 1.5f, defaultScale, timer );
			failImage.transform.localScale = Vector3.Lerp( defaultScale * 1.5f, defaultScale, timer );
			failImage.color = Color.Lerp( Color.white, defaultColor, timer );
		}
	}
}
