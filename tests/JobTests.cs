/*
 * Each test starts the scene afresh with Game.Load and then drives it with clicks, presses,
 * hovers, keys, single frames (Host.Step) and timed waits (Host.Wait). It then checks what the
 * scene holds. A sound counts as played when its clip name shows up in the captured console
 * output, because a playing source prints it there. Game.Find and Game.Get go through
 * GameObject.Find, which skips inactive objects, so a null result means the object is hidden or
 * gone. Waits add up inside a test, so each check happens at the sum of the waits since the last
 * action.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, through the scene the player builds.</summary>
public class JobTests
{
    [Fact]
    public void PowerOnFadesTheCoverAndBurstsTheDistortionOnce()
    {
        Game.Load();
        var cover = Game.Get<Image>("Cover");
        var distortion = Game.Get<DistortionEffect>("Main Camera");
        Assert.True(Game.Played("Ambience"));
        // The ambience loop is already playing after loading, before any click.
        Assert.Contains(Game.Get<Transform>("Sound").GetComponentsInChildren<AudioSource>(), s => s.clip.name == "Ambience" && s.loop);

        // At 0.2 s after power-on the cover is part way through its fade and the distortion burst
        // is above 1000. By 0.4 s the cover is hidden, and by 4.4 s the distortion is back to 0.
        Host.Click();
        Host.Wait(0.2f);
        Assert.InRange(cover.color.a, 0.01f, 0.99f);
        Assert.True(Game.Played("Start Up") && Game.Played("Switch"));
        Assert.True(distortion.intensity > 1000);
        Host.Wait(0.2f);
        Assert.False(cover.gameObject.activeSelf);
        Host.Wait(4);
        Assert.Equal(0, distortion.intensity);

        // Clearing the captured output means the Start Up check below only sees sounds played
        // after the second click, which must neither replay Start Up nor bring back the
        // distortion.
        Game.Output.GetStringBuilder().Clear();
        Host.Click();
        Host.Wait(1);
        Assert.False(Game.Played("Start Up"));
        Assert.Equal(0, distortion.intensity);
    }

    [Fact]
    public void QGoesFullscreenAndTheFixerRestoresTheWindowedResolution()
    {
        Game.Load();
        Host.Key(KeyCode.Q);
        Assert.True(Screen.fullScreen);
        // Right after the key is pressed the width is still the windowed 1280. The 1920 by 1080
        // size only appears after the next frame.
        Assert.Equal(1280, Screen.width);
        Host.Step();
        Assert.Equal(1920, Screen.width);
        Assert.Equal(1080, Screen.height);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void TheCameraIsLetterboxedToSixteenByNine()
    {
        Game.Load();
        // At 1024 by 768 a 16:9 picture is 1024 by 576. That is 576 / 768 = 0.75 of the height,
        // leaving bars of (1 - 0.75) / 2 = 0.125 above and below.
        Host.Resize(1024, 768);
        Host.Step();
        var rect = Game.Get<Camera>("Main Camera").rect;
        Assert.Equal(0.125f, rect.y, 3);
        Assert.Equal(0.75f, rect.height, 3);
        // At 2560 by 720 a 16:9 picture is 1280 by 720. That is 1280 / 2560 = 0.5 of the width,
        // leaving side bars of 0.25 each.
        Host.Resize(2560, 720);
        Host.Step();
        rect = Game.Get<Camera>("Main Camera").rect;
        Assert.Equal(0.25f, rect.x, 3);
        Assert.Equal(0.5f, rect.width, 3);
    }

    [Fact]
    public void TheAppBootsLineByLineThenShowsCallsWelcomeNextAndMusic()
    {
        Game.Load();
        Host.Click();
        Host.Press(Game.Find("App Icon"));
        Assert.True(Game.Played("Click"));
        Host.Wait(1.5f);
        Assert.True(Game.Get<Transform>("Loader").localScale.y > 0);
        var lines = Game.Get<Transform>("Boot Lines");
        // Boot lines must show as a prefix. Partway through the boot, some but not all of the 17
        // are active, and the line after the last shown one is still off.
        var shown = Enumerable.Range(0, 17).Count(i => lines.GetChild(i).gameObject.activeSelf);
        Assert.InRange(shown, 1, 16);
        Assert.True(lines.GetChild(shown - 1).gameObject.activeSelf && !lines.GetChild(shown).gameObject.activeSelf);
        Host.Wait(3);
        Assert.Equal(17, Enumerable.Range(0, 17).Count(i => lines.GetChild(i).gameObject.activeSelf));
        var logo = Game.Get<Transform>("Logo");
        Assert.Equal(1600, logo.localPosition.x);
        Assert.Equal(-32, logo.localPosition.y);
        Assert.Equal(0.4f, logo.localScale.x);
        Assert.True(Game.Played("Voice Welcome"));
        Assert.NotNull(Game.Find("Call Icon 1"));
        Assert.Null(Game.Find("Next"));

        // Next appears only after 7.2 s in total. At that point the music has started and its
        // volume is still rising toward 0.2, which it reaches a second later.
        Host.Wait(2.7f);
        Assert.NotNull(Game.Find("Next"));
        var sound = SoundController.Instance;
        Assert.True(sound.musicPlaying);
        Assert.InRange(sound.currentMusicVolume, 0.01f, 0.19f);
        Host.Wait(1);
        Assert.Equal(0.2f, sound.currentMusicVolume, 3);
        Assert.False(Game.Get<Button>("App Icon").interactable);
    }

    [Fact]
    public void CallIconsSlideIntoTheirSlotsAfterTenSecondsAndTheFirstGoesWithTheCall()
    {
        Game.Load();
        Game.OpenApp();
        var calls = Game.Get<Transform>("Calls");
        Assert.Equal("Call 1", Game.Text("Call Icon 1 Label"));
        Assert.Equal("Call 2", Game.Text("Call Icon 2 Label"));
        var first = Game.Get<Transform>("Call Icon 1");
        // Each icon starts 200 below the Calls container. After 8 more seconds it has reached the
        // container's height, and the second icon sits 60 to the right of the first. The last
        // argument to Assert.Equal rounds both values to that many decimals.
        Assert.Equal(calls.position.y - 200, first.position.y);
        Host.Wait(8);
        Assert.Equal(calls.position.y, first.position.y, 1);
        Assert.Equal(60, Game.Get<Transform>("Call Icon 2").position.x - first.position.x, 1);

        Host.Press(Game.Find("Next"));
        // Taking the call removes the first icon at once, and within a second the second icon
        // slides to where the first one was.
        Assert.Null(Game.Find("Call Icon 1"));
        Host.Wait(1);
        Assert.Equal(calls.position.x, Game.Get<Transform>("Call Icon 2").position.x, 1);
    }

    [Fact]
    public void TakingACallShowsTheProfileAndTypesTheLineThenTheRepliesInTurn()
    {
        Game.Load();
        Game.OpenApp();
        Host.Press(Game.Find("Next"));
        Assert.Equal("CHAT ACTIVE", Game.Text("Next Label"));
        Assert.Equal("Mara Voss", Game.Text("Name"));
        Assert.Equal("34", Game.Text("Age"));
        Assert.Equal("6", Game.Text("Years"));
        Assert.Equal("Left eye\nOptik Mk III\n\nRight arm\nServo 9\n\nSpine\nNeuroLink 2\n\nHeart\nPulse 4\n\n", Game.Text("Augmentations"));
        Assert.Equal("09:02", Game.Text("Time"));
        Assert.Equal("Mara", Game.Get<Image>("Avatar").sprite.name);

        var client = Game.Get<TypeText>("Client Text");
        var replies = new[] { "Let me reset your ad filter.", "Have you tried blinking?", "Sorry, could you say that again?" };
        // Over 300 frames a reply may show any text only once the one before it is fully written,
        // and reply 1 only once the client line has finished typing. This holds the client line
        // and the three replies to appearing one after another.
        for (var frame = 0; frame < 300; frame++)
        {
            Host.Step();
            for (var i = 0; i < 3; i++)
                if (Game.Text("Reply " + (i + 1)).Length > 0)
                    Assert.True(i == 0 ? client.Finished : Game.Text("Reply " + i) == replies[i - 1]);
        }
        Assert.Equal("Hi. My eye implant keeps showing me adverts.", Game.Text("Client Text"));
        Assert.True(Game.Played("Key Tap"));
        for (var i = 0; i < 3; i++)
            Assert.Equal(replies[i], Game.Text("Reply " + (i + 1)));
        // Mara's call has three replies, so no fourth reply object is active.
        Assert.Null(Game.Find("Reply 4"));
        Assert.Equal(1, Game.Get<Transform>("Profile").localScale.x);
    }

    [Fact]
    public void AReplyHighlightsOnHoverAndMovesOnAfterItsTypingSound()
    {
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        var reply = Game.Find("Reply 1");
        Host.Hover(reply);
        // After one frame of hovering, the reply turns white and ends with a "|" cursor. A second
        // later the text is back without the cursor. Hovering another reply returns this one to
        // green.
        Host.Step();
        Assert.Equal(Color.white, reply.GetComponent<Text>().color);
        Assert.Equal("Let me reset your ad filter.|", Game.Text("Reply 1"));
        Host.Wait(1);
        Assert.Equal("Let me reset your ad filter.", Game.Text("Reply 1"));
        Host.Hover(Game.Find("Reply 2"));
        Assert.Equal(Color.green, reply.GetComponent<Text>().color);

        Host.Press(reply);
        Assert.True(Game.Played("Keyboard Medium"));
        // Pressing a reply hides all the replies at once. The client's next line and the mood
        // change wait until the typing sound is done: the first line and mood 5 still hold at 1.1
        // s, and at 1.3 s the new line is typing and the mood is 7.
        Assert.Null(Game.Find("Reply 1"));
        Assert.Null(Game.Find("Reply 2"));
        Host.Wait(1.1f);
        Assert.Equal("Hi. My eye implant keeps showing me adverts.", Game.Get<TypeText>("Client Text").TextTarget);
        Assert.Equal(5, MoodMeter.Instance.currentMood);
        Host.Wait(0.2f);
        Assert.Equal("They're gone! Thank you so much.", Game.Get<TypeText>("Client Text").TextTarget);
        Assert.Equal(7, MoodMeter.Instance.currentMood);
        Assert.NotNull(Game.Find("End Call"));
    }

    [Fact]
    public void TheMoodMeterStepsTowardTheMoodOneSlotAtATime()
    {
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        var meter = MoodMeter.Instance;
        var slots = Game.Get<Transform>("Slots");
        // Mood 5 lights 5 of the 9 slots.
        Assert.Equal(5, Enumerable.Range(0, 9).Count(i => slots.GetChild(i).GetComponent<Image>().enabled));
        MoodMeter.AdjustMood(2);
        // Adding 2 swells the happy face within 0.1 s. The indicator reaches 6 by 0.25 s, with the
        // Happy sound, and 7 by 0.45 s. It stays at 7 afterwards, and the face is back to scale 1.
        Host.Wait(0.1f);
        Assert.True(Game.Get<Transform>("Happy Face").localScale.x > 1.1f);
        Host.Wait(0.15f);
        Assert.Equal(6, meter.currentIndicator);
        Assert.True(Game.Played("Happy"));
        Host.Wait(0.2f);
        Assert.Equal(7, meter.currentIndicator);
        Assert.Equal(7, Enumerable.Range(0, 9).Count(i => slots.GetChild(i).GetComponent<Image>().enabled));
        Host.Wait(1);
        Assert.Equal(7, meter.currentIndicator);
        Assert.Equal(1, Game.Get<Transform>("Happy Face").localScale.x, 3);
    }

    [Fact]
    public void AnEvaluatorPicksTheGoodBranchAboveItsValueAndGoToBeginningStartsOver()
    {
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        Game.Reply(1);
        Assert.Equal("They're gone! Thank you so much.", Game.Text("Client Text"));

        // Loading again inside the test starts a fresh scene, so the second branch is tried from
        // the same starting point.
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        // Reply 3 leads back to the beginning. The first client line and the first reply come
        // back, and no End Call appears.
        Game.Reply(3);
        Assert.Equal("Hi. My eye implant keeps showing me adverts.", Game.Text("Client Text"));
        Assert.Equal("Let me reset your ad filter.", Game.Text("Reply 1"));
        Assert.Null(Game.Find("End Call"));
    }

    [Fact]
    public void EndingACallCountsItAndOffersTheNextOne()
    {
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        Game.Reply(1);
        Host.Press(Game.Find("End Call"));
        Assert.True(Game.Played("Voice Chat Complete Satisfied"));
        Assert.Null(Game.Find("End Call"));
        Host.Wait(1);
        // One second after the call ends, the button already reads OPEN NEXT >> but cannot be
        // pressed. It becomes pressable 3 s after the end, once the profile has shrunk to 0 and
        // the success count shows 1.
        Assert.Equal("OPEN NEXT >>", Game.Text("Next Label"));
        Assert.False(Game.Get<Button>("Next").interactable);
        Host.Wait(2);
        Assert.Equal(0, Game.Get<Transform>("Profile").localScale.x);
        Assert.Equal("1", Game.Text("Success Text"));
        Assert.Equal("0", Game.Text("Fail Text"));
        Assert.True(Game.Get<Button>("Next").interactable);
    }

    [Fact]
    public void TheTechNeckEndingBleedsSwitchesOffAndReloads()
    {
        Game.Load();
        Game.ReachJax();
        Game.Reply(1);
        // The reference is kept so that, after the reload, the Unity-style == can show the old
        // Game object counts as destroyed while a new one with the same name is found.
        var game = Game.Find("Game");
        Host.Press(Game.Find("End Call"));
        Host.Wait(5.5f);
        Assert.Null(Game.Find("Next"));
        Assert.True(Game.Played("Voice Chat Complete Dissatisfied"));
        Assert.True(Game.Played("Voice Bad Job"));
        Assert.True(Game.Played("Tech Neck Death"));
        Host.Wait(12);
        Assert.NotNull(Game.Find("Blood"));
        Assert.False(SoundController.Instance.musicPlaying);
        Host.Wait(19);
        Assert.Contains("SwitchOff", Game.Output.ToString());
        Assert.Equal(1, Game.Get<Image>("Cover").color.a);
        Assert.True(game == null);
        Assert.NotNull(Game.Find("Game"));
        // The fail count reads 0 because the scene was loaded again, not because the failure went
        // unrecorded.
        Assert.Equal("0", Game.Text("Fail Text"));
    }

    [Fact]
    public void AHackedCallDistortsTheSoundAndRunsTheFailCounterUpTo100()
    {
        Game.Load();
        Game.ReachJax();
        Game.Reply(3);
        // The hack effect is the second DistortionEffect that the camera's tree yields; the tree
        // lists the camera's own components first, then its children's. The first one is the
        // power-on burst read in the first test.
        var hack = Game.Get<Transform>("Main Camera").GetComponentsInChildren<DistortionEffect>()[1];
        Host.Press(Game.Find("End Call"));
        Host.Wait(2.5f);
        Assert.True(hack.enabled);
        Assert.NotNull(Game.Find("Distorted Listener"));
        Assert.Null(Game.Find("Listener"));
        // 8.5 s after the call ends, the hack is over, the plain listener is back and the fail
        // counter has reached 100. Two seconds later it still reads 100, so the count stops there.
        Host.Wait(6);
        Assert.False(hack.enabled);
        Assert.NotNull(Game.Find("Listener"));
        Assert.Equal(100, DailyRecord.Instance.fails);
        Host.Wait(2);
        Assert.Equal(100, DailyRecord.Instance.fails);
    }

    [Fact]
    public void SpaceStartsTheHackOnlyInTheEditor()
    {
        Game.Load();
        var hack = Game.Get<Transform>("Main Camera").GetComponentsInChildren<DistortionEffect>()[1];
        Host.Key(KeyCode.Space);
        Assert.False(hack.enabled);
        Host.IsEditor = true;
        // The same key does nothing outside the editor. Inside it, the hack starts at once and
        // counts one fail.
        Host.Key(KeyCode.Space);
        Assert.True(hack.enabled);
        Assert.Equal(1, DailyRecord.Instance.fails);
    }

    [Fact]
    public void MuteFadesTheMusicOutAndBackAtPointThreeASecondAndSwapsTheColour()
    {
        Game.Load();
        Game.OpenApp();
        Host.Wait(2);
        var sound = SoundController.Instance;
        var music = Game.Get<Transform>("Sound").GetComponentsInChildren<AudioSource>().First(s => s.clip.name == "In Game Music");
        Assert.Equal(0.2f, music.volume, 3);
        Host.Press(Game.Find("Mute"));
        Assert.Equal(Color.red, Game.Get<Image>("Mute").color);
        // Fading at 0.3 per second from 0.2 gives 0.2 - 0.3 / 3 = 0.1 after a third of a second,
        // and 0 after 0.2 / 0.3, about 0.67 s. The check at 0.73 s therefore sees 0. Unmuting
        // climbs back at the same rate.
        Host.Wait(1 / 3f);
        Assert.InRange(music.volume, 0.08f, 0.12f);
        Host.Wait(0.4f);
        Assert.Equal(0, music.volume);
        Host.Press(Game.Find("Mute"));
        Assert.Equal(Color.white, Game.Get<Image>("Mute").color);
        Host.Wait(1 / 3f);
        Assert.InRange(music.volume, 0.08f, 0.12f);
        Host.Wait(0.4f);
        Assert.Equal(0.2f, sound.currentMusicVolume, 3);
    }

    [Fact]
    public void ScreenEffectsHandTheirValuesToTheirMaterialsEveryFrame()
    {
        Game.Load();
        var camera = Game.Find("Main Camera");
        var distortion = camera.GetComponent<DistortionEffect>();
        // Game.Private reads the effect's non-public shaderMaterial field by reflection, walking
        // up the base types until it finds the field.
        var material = Game.Private<Material>(distortion, "shaderMaterial");
        var scroll = material.GetFloat("_yOffset");
        distortion.intensity = 2000;
        Host.Step();
        // An intensity of 2000 reaches the material as 2000 / 1000 = 2. One frame also moves the
        // vertical scroll on by 0.5 / 1000 from its earlier value.
        Assert.Equal(2, material.GetFloat("_Intensity"), 4);
        Assert.Equal("Distortion", material.GetTexture("_DistortionTexture").name);
        Assert.Equal(scroll + 0.5f / 1000, material.GetFloat("_yOffset"), 5);

        var interference = camera.GetComponent<InterferenceEffect>();
        interference.speed = -3000000;
        Host.Wait(0.5f);
        // The range is wide so the check does not depend on the exact frame times inside the half
        // second.
        Assert.InRange(Game.Private<Material>(interference, "shaderMaterial").GetFloat("_Offset"), 50000, 150000);
        var scanlines = Game.Private<Material>(camera.GetComponent<ScanlineEffect>(), "shaderMaterial");
        Assert.Equal(32, scanlines.GetFloat("_Tiling"));
        Assert.Equal(Color.black, scanlines.color);
        Assert.Equal(0.002f / 1000, Game.Private<Material>(camera.GetComponent<ChromaticAbberationEffect>(), "shaderMaterial").GetFloat("_Offset"), 8);
        Assert.Equal(0.15f / 1000, Game.Private<Material>(camera.GetComponent<ScreenWrapEffect>(), "shaderMaterial").GetFloat("_xOffset"), 7);

        var line = Game.Get<ScanLine>("Scan Line");
        line.speed = 60000;
        Host.Wait(0.1f);
        // At 60000 per second, 0.1 s is 6000 units of travel, yet the offset stays within ±1500,
        // and the line's local y matches it.
        Assert.InRange(line.offset, -1500, 1500);
        Assert.Equal(line.offset, line.transform.localPosition.y, 2);
    }

    [Fact]
    public void TheDialogueTreeViewLabelsEntriesAndDrawsOneArrowPerReply()
    {
        // Loading with playing false builds the dialogue tree view instead of running the game.
        // Entries are found by the first 15 characters of their text, so "Mood Eval " is found
        // whole.
        Game.Load(playing: false);
        Host.Step();
        var root = Game.Find("Hi. My eye impl").GetComponent<DialogueEntry>();
        Assert.Equal(new Color(0, 0.5f, 1, 1), root.text.color);
        Assert.Equal(3, root.arrows.Count);
        var arrow = root.arrows[1].GetComponent<Arrow>();
        // With the numbers here, the arrow length is 20 * 0.45 - 4 = 5. The shaft is stretched to
        // 5 and the head sits at 5 / 2 + 5 = 7.5.
        Assert.Equal(20 * 0.45f - 4, arrow.length, 3);
        Assert.Equal(arrow.length, arrow.shaft.localScale.y, 3);
        Assert.Equal(arrow.length / 2 + 5, arrow.head.localPosition.y, 3);
        Assert.Same(Arrows.Instance.transform, arrow.transform.parent);

        Assert.Equal(Color.green, Game.Get<Text>("Let me reset yo").color);
        Assert.Equal("+2", Game.Get<DialogueEntry>("Let me reset yo").moodAffectText.text);
        Assert.Equal("-2", Game.Get<DialogueEntry>("Have you tried ").moodAffectText.text);
        Assert.Equal(Color.magenta, Game.Get<Text>("Sorry, could yo").color);
        Assert.Equal("[TechNeck]", Game.Get<DialogueEntry>("Just ignore it,").moodAffectText.text);
        Assert.Equal("Mood Eval ", Game.Get<DialogueEntry>("Mood Eval ").text.text);

        Assert.NotNull(Game.Find(">>>> Jax Orin"));
        Assert.Equal("Mara Voss", Game.Text("Preview Name"));
        Assert.Equal("Mara", Game.Get<Image>("Preview Avatar").sprite.name);
    }

    [Fact]
    public void EachSoundIsItsOwnObjectGoneWhenItEnds()
    {
        Game.Load();
        var sound = Game.Get<Transform>("Sound");
        Host.Click();
        // Right after the click, Switch has its own AudioInstance under Sound. By 0.5 s that
        // instance is gone while Start Up's remains. By 31.5 s only the music and ambience loops
        // are left, in that order.
        Assert.Contains(sound.GetComponentsInChildren<AudioInstance>(), s => s.source.clip.name == "Switch");
        Host.Wait(0.5f);
        var playing = sound.GetComponentsInChildren<AudioInstance>().Select(s => s.source.clip.name).ToList();
        Assert.DoesNotContain("Switch", playing);
        Assert.Contains("Start Up", playing);
        Host.Wait(31);
        playing = sound.GetComponentsInChildren<AudioInstance>().Select(s => s.source.clip.name).ToList();
        Assert.Equal(new[] { "In Game Music", "Ambience" }, playing);

        // The cast to AudioClip picks the overload that takes a clip. A null clip gives null back
        // and logs "Null audio clip".
        Assert.Null(SoundController.PlaySound((AudioClip)null, 1));
        Assert.Contains("Null audio clip", Game.Output.ToString());
    }

    [Fact]
    public void MoveTestMovesRightAndDestroyDuplicatesKeepsTheInstance()
    {
        Game.Load();
        var mover = new GameObject("Mover").AddComponent<MoveTest>();
        Host.Wait(0.5f);
        // The new object is woken when added during play, so half a second of updates moves it
        // right with no vertical change.
        Assert.True(mover.transform.position.x > 0);
        Assert.Equal(0, mover.transform.position.y);

        var arrows = Arrows.Instance;
        var duplicate = new GameObject("Duplicate").AddComponent<Arrows>();
        Assert.True(duplicate.DestroyDuplicates());
        // The duplicate already compares equal to null right after the call, with no frame
        // between. The first instance refuses to destroy itself and stays the instance.
        Assert.True(duplicate == null);
        Assert.False(arrows.DestroyDuplicates());
        Assert.Same(arrows, Arrows.Instance);
    }
}
