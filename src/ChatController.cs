/*
 * Runs the conversation loop. Awake gathers the active Characters under the DialogueTree, orders
 * them left to right by X and clears the profile and windows. Each Next press destroys the first
 * call entry and starts the next character: it fills the profile, slides the windows in and
 * processes the root dialogue entry. ProcessEntry and RunTransition walk DialogueEntry nodes,
 * showing the client's text and then typed reply buttons, and some nodes branch on mood. An entry
 * with no responses shows End Call; its routine plays a verdict voice, records a success or a
 * failure from the mood, and after the last character runs an ending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class ChatController : SingletonMono<ChatController>
{
    public List<Character> characters = new List<Character>();
    /// <summary>
    /// Character whose dialogue is in progress; RunTransition restarts from its root when an entry
    /// goes to the beginning.
    /// </summary>
    Character currentCharacter;
    /// <summary>
    /// In the editor this character is taken before the queue and then cleared, without being
    /// removed from characters.
    /// </summary>
    public Character debugCharacter;

    /// <summary>
    /// Taken from the front, one label per call shown; once the list is empty the time text keeps
    /// its last value.
    /// </summary>
    public List<string> callTimes = new List<string>();

    public Image avatar;
    public TypeText clientResponse;
    public Text nameText;
    public Text ageText;
    public Text yearsText;
    public Text augmentationsText;
    public Text timeText;

    public Button nextButton;
    public TextButton endCallButton;


    public Lerp ClientResponseWindow;
    public Lerp MyResponseWindow;
    public Lerp profileWindow;
    public Lerp moodMeterBar;

    public List<TextButton> responseList = new List<TextButton>();

    public float pulses = 1;

    /// <summary>
    /// Counted down by deltaTime in Update, so it can end slightly below zero.
    /// </summary>
    public float pulseHappyTimer = 0;
    public float pulseSadTimer = 0;

    /// <summary>
    /// Ending to play after the last call; once it is TechNeck, SetEnding never replaces it.
    /// </summary>
    public Ending ending;

    public AudioClip inGameSound;
    /// <summary>
    /// Set by an entry whose ending is Hacked; EndCallRoutine then runs the hack sequence instead
    /// of waiting on the voice clip.
    /// </summary>
    private bool hacked = false;
    public bool playTheme = true;

    void Awake()
	{
        // Call order is the characters' left-to-right X position under the DialogueTree, so moving
        // them there changes the queue.
        characters = new List<Character>(SingletonMono<DialogueTree>.Instance.GetComponentsInChildren<Character>());
        characters.Sort(delegate(Character a, Character b)
        {
            if (a.transform.position.x < b.transform.position.x) return -1;
            if (a.transform.position.x > b.transform.position.x) return 1;
            return 0;
        });

        // Iterating backwards keeps the indices valid while characters whose object is inactive
        // are removed.
        for (int i = characters.Count - 1; i >= 0; i--)
        {
            if (!characters[i].gameObject.activeSelf)
                characters.RemoveAt(i);
        }

        nextButton.onClick.AddListener(TakeNextCall);

        nameText.text = string.Empty;
        ageText.text = string.Empty;
        yearsText.text = string.Empty;
        augmentationsText.text = string.Empty;

        ClientResponseWindow.Reset();
        MyResponseWindow.Reset();
        profileWindow.Reset();
        moodMeterBar.Reset();

        // An empty target skipped to its end leaves the client text blank from the start.
        clientResponse.TextTarget = string.Empty;
        clientResponse.SkipToEnd();

        endCallButton.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (pulseHappyTimer > 0)
            pulseHappyTimer -= Time.deltaTime;
	}

    /// <summary>
    /// Hacked only sets the flag. CyberBabe and TechNeck overwrite the ending unless it is already
    /// TechNeck, and other values are ignored. For example, CyberBabe then TechNeck gives TechNeck,
    /// and TechNeck then CyberBabe also gives TechNeck.
    /// </summary>
    public static void SetEnding(Ending endingTrigger)
    {
        if (endingTrigger == Ending.Hacked)
        {
            SingletonMono<ChatController>.Instance.hacked = true;
        }

        if (endingTrigger == Ending.CyberBabe || endingTrigger == Ending.TechNeck)
        {
            if (SingletonMono<ChatController>.Instance.ending != Ending.TechNeck)
            {
                SingletonMono<ChatController>.Instance.ending = endingTrigger;
                print("SetEnding  " + endingTrigger);

            }
        }
    }

    /// <summary>
    /// Next stays locked until EndCallRoutine turns it back on; DestroyNext removes the first call
    /// entry so the row shifts.
    /// </summary>
    public void TakeNextCall()
    {
        nextButton.interactable = false;
        nextButton.GetComponentInChildren<Text> ().text = "CHAT ACTIVE";
        CallController.DestroyNext();
        StartCoroutine(ProcessNextCharacter());

        SoundController.PlaySound(SingletonMono<SoundController>.Instance.click, 0.5f);
    }

    public static void EndCall()
    {
        SingletonMono<ChatController>.Instance.StartCoroutine(SingletonMono<ChatController>.Instance.EndCallRoutine());
    }

    /// <summary>
    /// A mood of 5 or more counts as satisfied: it picks the satisfied voice and later records a
    /// success. Below 5 records a failure. Since every call starts at mood 5, a call that ends
    /// neutral counts as a success.
    /// </summary>
    public IEnumerator EndCallRoutine()
    {
        AudioInstance audio = null;

        if (SingletonMono<MoodMeter>.Instance.currentMood >= 5)
        {
            audio = SoundController.PlaySound(SingletonMono<SoundController>.Instance.voiceChatCompleteSatisfied, 0.5f, 1, false);
        }
        else
        {
            audio = SoundController.PlaySound(SingletonMono<SoundController>.Instance.voiceChatCompleteDisatisfied, 0.5f, 1, false);
        }

        // The windows slide out while the waits below run.
        StartCoroutine(RunEndCall());

        SoundController.PlaySound(SingletonMono<SoundController>.Instance.click, 0.3f);
        if (hacked)
        {
            // Hacked calls wait 2 s, start HackEnding, then wait 7 s instead of the voice length.
            yield return new WaitForSeconds(2);
            HackEnding.Begin();
            yield return new WaitForSeconds(7);
        }
        else
        {
            // Waits for the verdict voice plus half a second; for example, a 2 s clip gives 2.5 s.
            float waitTime = audio.audio.clip.length + 0.5f;
            yield return new WaitForSeconds(waitTime);
        }



        if (SingletonMono<MoodMeter>.Instance.currentMood >= 5)
        {
            DailyRecord.Success();
        }
        else
        {
            DailyRecord.Fail();
        }

        // With the queue empty the ending runs; otherwise Next is turned on again. The debug
        // character isn't taken from the queue, so it doesn't shorten it.
        if (characters.Count == 0)
            StartCoroutine(RunEnding());
        else
            nextButton.interactable = true;

    }

    /// <summary>
    /// Hides the windows in stages: the reply window first, the client window and mood bar 0.3 s
    /// later, the profile after another 0.3 s, and then Next is relabelled.
    /// </summary>
    IEnumerator RunEndCall()
    {
        endCallButton.gameObject.SetActive(false);

        MyResponseWindow.lerpIn = false;
        yield return new WaitForSeconds(0.3f);
        ClientResponseWindow.lerpIn = false;
        moodMeterBar.lerpIn = false;
        yield return new WaitForSeconds(0.3f);
        profileWindow.lerpIn = false;
        nextButton.GetComponentInChildren<Text> ().text = "OPEN NEXT >>";
    }

    IEnumerator ProcessNextCharacter()
    {
        if (debugCharacter != null && Application.isEditor)
        {
            currentCharacter = debugCharacter;
            debugCharacter = null;
        }
        else if (characters.Count > 0)
        {
            currentCharacter = characters[0];
            characters.RemoveAt(0);

        }

        // Mood and indicator go back to the neutral 5 before the root entry applies its mood
        // effect.
        SingletonMono<MoodMeter>.Instance.currentMood = 5;
        SingletonMono<MoodMeter>.Instance.currentIndicator = 5;

        if (currentCharacter != null)
        {
            avatar.enabled = true;
            avatar.sprite = currentCharacter.avatar;
            nameText.text = currentCharacter.CharacterName;
            ageText.text = currentCharacter.Age + string.Empty;
            yearsText.text = currentCharacter.yearsAugmented + string.Empty;
            augmentationsText.text = string.Empty;
            augmentationsText.text += currentCharacter.aug1_Organ + '\n';
            augmentationsText.text += currentCharacter.aug1_Model + '\n' + '\n';

            augmentationsText.text += currentCharacter.aug2_Organ + '\n';
            augmentationsText.text += currentCharacter.aug2_Model + '\n' + '\n';

            augmentationsText.text += currentCharacter.aug3_Organ + '\n';
            augmentationsText.text += currentCharacter.aug3_Model + '\n' + '\n';

            augmentationsText.text += currentCharacter.aug4_Organ + '\n';
            augmentationsText.text += currentCharacter.aug4_Model + '\n' + '\n';

            if (callTimes.Count > 0)
            {
                timeText.text = callTimes[0];
                callTimes.RemoveAt(0);
            }

            // Each window is reset and then slid in, in stages: the profile, then the client
            // window and mood bar 0.2 s later, then the reply window 0.1 s after that; the root
            // entry is processed last.
            profileWindow.Reset();
            profileWindow.lerpIn = true;
            yield return new WaitForSeconds(0.2f);
            ClientResponseWindow.Reset();
            ClientResponseWindow.lerpIn = true;
            moodMeterBar.Reset();
            moodMeterBar.lerpIn = true;
            yield return new WaitForSeconds(0.1f);
            MyResponseWindow.Reset();
            MyResponseWindow.lerpIn = true;
            StartCoroutine(ProcessEntry(currentCharacter.dialogueRoot));
        }
    }

    /// <summary>
    /// Deactivates every reply button; ProcessEntry calls this before it shows the new set.
    /// </summary>
    public void HideResponses()
    {
        for (var i = 0; i < responseList.Count; i++)
        {
            responseList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the entry's mood effect and ending first, for client and player entries alike. A
    /// client entry types its text and fills one button per response, up to responseList.Count;
    /// responses beyond that get no button. A player entry passes straight on to its first
    /// response.
    /// </summary>
    IEnumerator ProcessEntry(DialogueEntry entry)
    {
        MoodMeter.AdjustMood(entry.moodEffect);
        SetEnding(entry.ending);
        print(entry + " " + entry.isMyResponse + " " + entry.responses.Count);
        if (!entry.isMyResponse)
        {
            clientResponse.TextTarget = entry.text.text;

            // An end node, with no responses and no return to the beginning, shows End Call; no
            // reply buttons get filled.
            if (entry.responses.Count == 0 && entry.goToBeginning == false)
            {
                endCallButton.gameObject.SetActive(true);
                print("next " + characters.Count);
            }

            HideResponses();
            for (var i = 0; i < responseList.Count; i++)
            {
                if (entry.responses.Count > i)
                {
                    // Buttons are filled disabled and paused, so they can't be clicked or start
                    // typing before the client text is done.
                    responseList[i].mouseOver = false;
                    responseList[i].enabled = false;
                    // Line breaks become spaces and the ends are trimmed, so each reply reads as
                    // one line.
                    responseList[i].typedText.TextTarget = entry.responses[i].text.text.Replace('\n', ' ').Trim();
                    responseList[i].typedText.paused = true;
                    responseList[i].dialogueTransition = entry.responses[i];
                    responseList[i].gameObject.SetActive(true);
                }
            }

            while (!clientResponse.Finished)
                yield return null;

            // Active buttons are enabled and typed one at a time; the next starts only after the
            // previous finishes, checked every 0.01 s. The cap of 1,000,000 checks limits each
            // wait to about 10,000 s.
            foreach (var response in responseList)
            {
                if (response.gameObject.activeSelf)
                {
                    response.enabled = true;
                    response.typedText.paused = false;
                    for (var i = 0; i < 1000000; i++)
                    {
                        if (!response.typedText.Finished)
                        {
                            yield return new WaitForSeconds(0.01f);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        else
        {
            // A player entry forwards to its first response; any count other than one logs a
            // warning, and with none nothing further runs.
            if (entry.responses.Count > 0)
                Transition(entry.responses[0]);
            if (entry.responses.Count != 1)
                Debug.LogWarning("Weird number of responses for: " + entry);
        }
        yield return null;
    }

    /// <summary>
    /// Static entry point that runs RunTransition on the singleton, optionally after delay seconds.
    /// </summary>
    public static void Transition(DialogueEntry entry, float delay = 0)
    {
        SingletonMono<ChatController>.Instance.StartCoroutine(SingletonMono<ChatController>.Instance.RunTransition(entry, delay));
    }

    IEnumerator RunTransition(DialogueEntry entry, float delay)
    {
        // With zero delay the transition continues in the same frame.
        if (delay != 0)
            yield return new WaitForSeconds(delay);

        // Going to the beginning reprocesses the current character's root, so the root's mood
        // effect and ending apply again.
        if (entry.goToBeginning)
        {
            SingletonMono<ChatController>.Instance.StartCoroutine(SingletonMono<ChatController>.Instance.ProcessEntry(SingletonMono<ChatController>.Instance.currentCharacter.dialogueRoot));
        }
        else if (entry.isMoodEvaluator)
        {
            Debug.LogWarning("MOOD EVAl");
            // A mood evaluator uses its first two responses; whichever sits further left in X is
            // the good branch, whatever the list order.
            DialogueEntry good = entry.responses[0];
            DialogueEntry bad = entry.responses[1];
            if (good.transform.position.x > bad.transform.position.x)
            {
                DialogueEntry temp = good;
                good = bad;
                bad = temp;
            }

            // A mood at or below the threshold takes the bad branch: with threshold 5, mood 5 goes
            // bad and mood 6 goes good. The evaluator's own mood effect and ending are not
            // applied, because it never passes through ProcessEntry.
            if (SingletonMono<MoodMeter>.Instance.currentMood <= entry.moodEvaluationValue)
            {
                Transition(bad);
            }
            else
            {
                Transition(good);
            }
        }
        else
        {
            // Ordinary entries go through ProcessEntry, which applies their mood effect and
            // ending.
            SingletonMono<ChatController>.Instance.StartCoroutine(SingletonMono<ChatController>.Instance.ProcessEntry(entry));
        }
    }

    IEnumerator RunEnding()
    {
        print("****** " + ending + " Ending ******");
        nextButton.gameObject.SetActive(false);

        AudioClip voice = null;
        // Good-job only when successes outnumber failures; a tie plays the bad-job voice.
        if (SingletonMono<DailyRecord>.Instance.successes > SingletonMono<DailyRecord>.Instance.fails)
            voice = SingletonMono<SoundController>.Instance.voiceEndingGoodJob;
        else
            voice = SingletonMono<SoundController>.Instance.voiceEndingBadJob;

        SoundController.PlaySound(voice, 1f);

        yield return new WaitForSeconds(voice.length);

        // TechNeck and CyberBabe run their own sequences; otherwise the screen switches off and
        // the loaded level reloads, which starts the game over.
        if (ending == Ending.TechNeck)
        {
            yield return TechNeckEnding.Begin();
        }
        else if (ending == Ending.CyberBabe)
        {
            yield return CyberBabeEnding.Begin();
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            BootUp.SwitchOff();
            yield return new WaitForSeconds(1);
            Application.LoadLevel(Application.loadedLevel);
        }
        yield return null;
    }
}
