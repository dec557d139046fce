using UnityEngine;

/// <summary>
/// Slides the line down at speed units per second, wrapping within ±wrapDist.
/// </summary>
public class ScanLine : MonoBehaviour {

	public float offset;
	public float speed = 10;
	public float wrapDist = 1500;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The old offset is removed before the new one is added, so only the change moves the
		// transform.
		transform.localPosition -= Vector3.up * offset;
		offset -= Time.deltaTime * speed;
		if (offset > wrapDist) {
			offset -= wrapDist;
		}
		if (offset < -wrapDist) {
			offset += wrapDist;
		}
		transform.localPosition += Vector3.up * offset;
	}
}
