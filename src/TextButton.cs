/*
 * Turns a Text component into a clickable dialogue response. Each frame it copies message into the
 * Text and, while the pointer is over it, adds a blinking bar; hovering also swaps the text color.
 * A sibling TypeText writes message step by step, so the button shows whatever has been typed so
 * far. A click either ends the call, for the terminate-call variant, or plays a keyboard sound
 * chosen by message length, hides the responses and passes dialogueTransition and that clip's
 * length to ChatController.Transition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextButton : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
	public DialogueEntry dialogueTransition;
	public string message;

	public TypeText typedText;
	public Text textUI;

	private Color defaultColor;
	public Color mouseOverColor = Color.white;

	public bool mouseOver;

	private float cursorInterval = .8f;
	private float cursorTimer;

	private bool showCursor = true;
	public bool addCursor = true;

	public bool IsTerimateCallButton;

	void Awake ()
	{
		typedText = GetComponent<TypeText>();
		textUI = GetComponent<Text>();
		// The starting color is kept so that OnPointerExit can restore it after the hover color.
		defaultColor = textUI.color;
	}

	// Update is called once per frame
	void Update()
	{
		// The terminate-call variant skips the copy from message, so its Text keeps the text it
		// already had and never shows the cursor.
		if(IsTerimateCallButton)
			return;

		textUI.text = message;

		if(mouseOver){
			cursorTimer += Time.deltaTime;
			if(cursorTimer > cursorInterval){
				showCursor = !showCursor;
				// The interval is subtracted rather than the timer being reset, so leftover time
				// carries over and the bar toggles steadily every .8 seconds.
				cursorTimer -= cursorInterval;
			}
			if(showCursor && addCursor)
				textUI.text = message + "|";
		}
	}

    public void OnPointerClick(PointerEventData eventData)
    {
    	if(IsTerimateCallButton){
    		ChatController.EndCall();
    		return;
    	}


    	AudioInstance playedAudio = null;
    	// Message length picks the clip: 19 characters plays the short one, 20 to 99 the medium
    	// one, and 100 or more the long one.
    	if(message.Length < 20){
    		playedAudio = SoundController.PlaySound(SingletonMono<SoundController>.Instance.keyboardShort, .5f, Random.Range(.9f, 1.1f), false);
    		print("keyboardShort " + message.Length);
    	}
    	else if(message.Length < 100)
    	{
    		playedAudio = SoundController.PlaySound(SingletonMono<SoundController>.Instance.keyboardMedium, .5f, Random.Range(.9f, 1.1f), false);
    		print("keyboardMedium " + message.Length);
    	}
    	else
    	{
    		playedAudio = SoundController.PlaySound(SingletonMono<SoundController>.Instance.keyboardLong, .5f, Random.Range(.9f, 1.1f), false);
    		print("keyboardLong " + message.Length);
    	}

    	SingletonMono<ChatController>.Instance.HideResponses();
    	// The length of the played clip goes to Transition with the target entry, so a sound must
    	// have been returned here.
    	ChatController.Transition(dialogueTransition, playedAudio.source.clip.length);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    	// Entering resets the blink, so the bar appears at once.
    	showCursor = true;
    	cursorTimer = 0f;
    	mouseOver = true;
        textUI.color = mouseOverColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouseOver = false;
		textUI.color = defaultColor;
    }
}
