using UnityEngine;

public class DistortionController : MonoBehaviour
{
	DistortionEffect distortion;
	public float speed = 30;

	// Use this for initialization
	void Start () 
	{
		// Requires a DistortionEffect on the same GameObject, otherwise Update throws.
		distortion = GetComponent<DistortionEffect> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The offset grows without bound; the effect divides it by 1000 before it reaches the
		// shader.
		distortion.yOffset += Time.deltaTime * speed;
	}
}
