using UnityEngine;

/// <summary>
/// Has no behaviour yet; it only marks the credits object.
/// </summary>
public class CreditsController : MonoBehaviour 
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
