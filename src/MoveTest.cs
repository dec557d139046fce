using UnityEngine;

public class MoveTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The sine is shifted into 0..2 and scaled, so the speed swings between 0 and 10 units per
		// second and never goes backwards.
		var movement = (Mathf.Sin (Time.time * 4) + 1) * 5;
		transform.transform.position += Vector3.right * movement * Time.deltaTime;
	}
}
