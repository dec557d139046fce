/*
 * Reveals textTarget one character per interval. The growing prefix goes into a sibling
 * TextButton's message, which that button copies into the Text, or straight into the Text if there
 * is no button. Setting TextTarget clears the output and starts again, and SkipToEnd shows
 * everything at once. While typing, an optional key-tap sound repeats every soundInterval. Setting
 * paused freezes both typing and output.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeText : MonoBehaviour
{
    Text text;
    public TextButton textButton;

    string textTarget = string.Empty;
    string completedText = string.Empty;

    float soundCoolDown;
    public float soundInterval = .5f;

    float timer;
    public float interval = .02f;

    public bool paused;
    public bool playSound;

    public bool Finished;

    public string TextTarget{
        get{
            return textTarget;
        }
        set{
            textTarget = value;
            text.text = string.Empty;
            completedText = string.Empty;
            Finished = false;
            
            if(text != null)
                text.text = string.Empty;
            if(textButton != null)
                textButton.message = string.Empty;
        }
    }

    void Awake()
    {
        text = GetComponent<Text>();
        textButton = GetComponent<TextButton>();
    }

    public void SkipToEnd()
    {
        completedText = textTarget;
        // Later Updates keep pushing completedText, so the full text stays after the skip.
        text.text = completedText;
        Finished = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(!paused){

            if(!Finished){
                timer += Time.deltaTime;

                // Catches up after long frames. With interval .02 and a frame of .05, two
                // characters are added and .01 carries over.
                while (timer > interval)
                {
                    timer -= interval;

                    if(completedText != textTarget){
                        var subLength = Mathf.Min(completedText.Length + 1, textTarget.Length);
                        completedText = textTarget.Substring(0, subLength);
                    }else{
                        // Finished is set only on the tick after the whole text has appeared.
                        Finished = true;
                    }
                }

                if(playSound){

                    soundCoolDown -= Time.deltaTime;
                    if(soundCoolDown < 0){
                        soundCoolDown = soundInterval;
                        // The integer Random.Range with equal bounds returns 1, so the pitch stays
                        // fixed.
                        SoundController.PlaySound(SingletonMono<SoundController>.Instance.clientKeyTaps, .5f, Random.Range(1,1), false);

                    }
                }
            }

            if(textButton != null){
	            textButton.message = completedText;
            }else{
	            text.text = completedText;
            }
        }
    }
}
