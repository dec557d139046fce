/*
 * Eases the object's scale between scaleFrom and its scale at Start, and an optional canvas
 * group's alpha, using a 0..1 timer that rises at speed per second while lerpIn is set and falls
 * otherwise.
 */
using UnityEngine;

public class Lerp : MonoBehaviour {

	public float speed = 1;
	Vector3 defaultScale;
	public Vector3 scaleFrom;
	public bool lerpIn = true;
	float lerpTimer;

	public CanvasGroup canvasGroup;

	public void Reset() {
		lerpTimer = 0;
		lerpIn = false;
	}

	void Start () {
		defaultScale = transform.localScale;
	}
	
	void Update () {
		if ( lerpIn ) {
			lerpTimer += Time.deltaTime * speed;

		} else {
			lerpTimer -= Time.deltaTime * speed;
		}

		lerpTimer = Mathf.Clamp01( lerpTimer );

		if ( canvasGroup != null ) {
			canvasGroup.alpha = lerpTimer;
		}

		transform.localScale = Vector3.Lerp( scaleFrom, defaultScale, lerpTimer );
	}
}
