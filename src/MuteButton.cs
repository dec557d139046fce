/*
 * Flips a private mute flag and shows it by swapping the Image color. The first call shows
 * muteColor, and the class changes no audio itself.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour {

	bool mute;

	public Color muteColor = Color.white;
	public Color defaultColour = Color.white;

	void Start () {
	
	}

	void Update () {	
	}

	public void ToggleColor(){
		mute = !mute;
		if (mute) {
			GetComponent<UnityEngine.UI.Image>().color = muteColor;
		} else {
			GetComponent<UnityEngine.UI.Image>().color = defaultColour;
		}
	}
}
