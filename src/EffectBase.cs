using UnityEngine;

/// <summary>
/// Shared base type for the screen effects, which lets them be found and handled as one type.
/// </summary>
public class EffectBase : MonoBehaviour 
{
    
	// Use this for initialization
	void Start () 
	{
	
	}
}
