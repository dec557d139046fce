using UnityEngine;

/// <summary>
/// Scene singleton with no behaviour of its own.
/// </summary>
public class DialogueTree : SingletonMono<DialogueTree> {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
