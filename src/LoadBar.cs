/*
 * Plays the boot sequence, with all child rows hidden at start. RunLoadRoutine plays the intro
 * sting, reveals the rows one by one, fades in the application panel and shrinks the logo aside.
 * It then plays the welcome voice while showing calls, and last enables the accept button and
 * starts the music from silence.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadBar : SingletonMono<LoadBar>{
	public Button acceptNextButton;
	
	public Lerp application;
	
	public CanvasGroup logoGroup;


	public static void RunLoad(){
		Instance.StartCoroutine(Instance.RunLoadRoutine());
	}

	// Use this for initialization
	void Start () {
		for (int x = transform.childCount - 1; x >= 0; x--) {
			transform.GetChild(x).gameObject.SetActive(false);
		}
	}

	IEnumerator RunLoadRoutine(){
		print("--- " + SoundController.Instance.introSting);
		SoundController.PlaySound(SoundController.Instance.introSting, 0.5f, 1, false);

		float interval = 0.05f;
		yield return new WaitForSeconds(0.5f);
		int count = 0;
		for (int x = 0; x < transform.childCount; x++) {
			
			yield return new WaitForSeconds(interval);
			// Counts match the child index: there is an extra 0.5 s pause before the 7th row and 1
			// s before the 16th and 17th, on top of the 0.05 s step.
			if (count == 6){
				yield return new WaitForSeconds(interval * 10);
			}
			if (count == 15 || count == 16){
				yield return new WaitForSeconds(interval * 20);
			}
			transform.GetChild(x).gameObject.SetActive(true);			
			count++;
		}
		
		CallController.Instance.gameObject.SetActive(false);
		
		acceptNextButton.gameObject.SetActive(false);
		
		application.lerpIn = true;
		
		
		Vector3 startScale = logoGroup.transform.localScale;
		Vector3 targetScale = new Vector3(0.4f, 0.4f, 0.4f);
		
		Vector3 targetPos = new Vector3(1600, -32, 0);
		Vector3 startPos = logoGroup.transform.localPosition;
		
		float timer = 0;
		while (timer < 1) {
			// The timer advances by 6x frame time after the yield, so the move lasts about 1/6 s.
			// Its last frame can stop short of 1, which is why the values are snapped below.
			float lerp = timer / 1;
			
			logoGroup.transform.localPosition = Vector3.Lerp(startPos,targetPos, lerp);
			logoGroup.transform.localScale = Vector3.Lerp(startScale, targetScale, lerp);
			yield return null;
			timer += Time.deltaTime * 6;
		}
		
		logoGroup.transform.localPosition = targetPos;
		logoGroup.transform.localScale = targetScale;
		
		SoundController.PlaySound(SoundController.Instance.voiceWelcome, 0.5f, 1, false);
		
		
		CallController.Instance.gameObject.SetActive(true);
		CallController.ShowCalls();
		
		yield return new WaitForSeconds(SoundController.Instance.voiceWelcome.length);
		
		acceptNextButton.gameObject.SetActive(true);
		SoundController.Instance.musicPlaying = true;
		// Music starts at volume 0 so that SoundController's fade raises it toward its target.
		SoundController.Instance.currentMusicVolume = 0;
	}
}
