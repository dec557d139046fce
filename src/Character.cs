/*
 * Holds one caller's profile: name, avatar, age, years augmented and up to four organ and model
 * augmentation pairs, plus the dialogue entry where the conversation starts.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public string CharacterName = string.Empty;
    /// <summary>
    /// ChatController processes the conversation from this entry and comes back to it when an entry
    /// goes to the beginning.
    /// </summary>
    public DialogueEntry dialogueRoot;
    public Sprite avatar;
    public int Age;
    public int yearsAugmented;

    public string aug1_Organ = string.Empty;
    public string aug1_Model = string.Empty;
    public string ________ = string.Empty;
    public string aug2_Organ = string.Empty;
    public string aug2_Model = string.Empty;
    public string _______ = string.Empty;
    public string aug3_Organ = string.Empty;
    public string aug3_Model = string.Empty;
    public string ______ = string.Empty;
    public string aug4_Organ = string.Empty;
    public string aug4_Model = string.Empty;
    public string _____ = string.Empty;


    // Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
