using UnityEngine;

/// <summary>
/// Reached through the singleton base class.
/// </summary>
public class Arrows : SingletonMono<Arrows>
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
