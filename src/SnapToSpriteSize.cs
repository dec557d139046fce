using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Editor-only check for an Image and RectTransform on the same object.
/// </summary>
[ExecuteInEditMode]
public class SnapToSpriteSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if ( !Application.isPlaying ) {
			Image image = GetComponent<Image>();
			RectTransform rt = GetComponent<RectTransform>();
			if ( image != null && rt != null) {
			}
		}
	}
}
