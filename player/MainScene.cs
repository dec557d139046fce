using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the engine's player does from the scene file. Art and sound
/// are blank placeholders: silent clips of the game's lengths, empty textures and named sprites.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraAspectFitter>();
        var bootDistortion = camera.AddComponent<DistortionEffect>();
        bootDistortion.shader = Shader.Find("Hidden/Distortion");
        bootDistortion.distortionTexture = Blank("Distortion");
        camera.AddComponent<DistortionController>();
        var hackDistortion = camera.AddComponent<DistortionEffect>();
        hackDistortion.shader = Shader.Find("Hidden/Distortion");
        hackDistortion.intensity = 300;
        var chromatic = camera.AddComponent<ChromaticAbberationEffect>();
        chromatic.shader = Shader.Find("Hidden/ChromaticAbberation");
        chromatic.distortionTexture = Blank("Chromatic Distortion");
        camera.AddComponent<InterferenceEffect>().shader = Shader.Find("Hidden/Interference");
        var scanlines = camera.AddComponent<ScanlineEffect>();
        scanlines.shader = Shader.Find("Hidden/Scanline");
        scanlines.scanLineTexture = Blank("Scanlines");
        camera.AddComponent<ScreenWrapEffect>().shader = Shader.Find("Hidden/ScreenWrap");
        camera.AddComponent<WebplayerFullscreenFixer>();

        var soundObject = Make("Sound");
        var sound = soundObject.AddComponent<SoundController>();
        sound.musicPlaying = false;
        var audioInstance = Make("AudioInstance");
        audioInstance.AddComponent<AudioSource>();
        sound.audioInstancePrefab = audioInstance.AddComponent<AudioInstance>();
        Host.Asset(audioInstance);
        sound.undistortedListener = Make("Listener", soundObject);
        sound.distortedListener = Make("Distorted Listener", soundObject);
        sound.click = Clip("Click", 0.1f);
        sound.clientKeyTaps = new[] { Clip("Key Tap 1", 0.1f), Clip("Key Tap 2", 0.1f) };
        sound.introSting = Clip("Intro Sting", 2);
        sound.keyboardShort = new[] { Clip("Keyboard Short 1", 0.6f), Clip("Keyboard Short 2", 0.6f) };
        sound.keyboardMedium = new[] { Clip("Keyboard Medium 1", 1.2f), Clip("Keyboard Medium 2", 1.2f) };
        sound.keyboardLong = new[] { Clip("Keyboard Long 1", 2), Clip("Keyboard Long 2", 2) };
        sound.inGameSound = Clip("In Game Music", 60);
        sound.ambience = Clip("Ambience", 30);
        sound.Switch = Clip("Switch", 0.3f);
        sound.happySound = Clip("Happy", 0.2f);
        sound.sadSound = Clip("Sad", 0.2f);
        sound.voiceChatCompleteSatisfied = Clip("Voice Chat Complete Satisfied", 2);
        sound.voiceChatCompleteDisatisfied = Clip("Voice Chat Complete Dissatisfied", 2);
        sound.voiceWelcome = Clip("Voice Welcome", 3);
        sound.voiceEndingGoodJob = Clip("Voice Good Job", 3);
        sound.voiceEndingBadJob = Clip("Voice Bad Job", 3);

        var canvas = Make("Canvas");
        var desktop = Make("Desktop", canvas);
        var appIcon = Make("App Icon", desktop);
        appIcon.AddComponent<Image>();
        var appButton = appIcon.AddComponent<Button>();
        var mute = Make("Mute", desktop);
        mute.AddComponent<Image>();
        var muteButton = mute.AddComponent<Button>();
        var muteColour = mute.AddComponent<MuteButton>();
        muteColour.muteColor = Color.red;
        muteButton.onClick.AddListener(sound.ToggleMute);
        muteButton.onClick.AddListener(muteColour.ToggleColor);
        var scanLine = Make("Scan Line", desktop);
        scanLine.AddComponent<Image>();
        scanLine.AddComponent<ScanLine>();

        var loader = Panel("Loader", canvas, new Vector3(1, 0, 1));
        var logo = Make("Logo", loader.gameObject);
        var logoGroup = logo.AddComponent<CanvasGroup>();
        Label(logo, "HELPDESK");
        var bootLines = Make("Boot Lines", loader.gameObject);
        var loadBar = bootLines.AddComponent<LoadBar>();
        for (var i = 1; i <= 17; i++)
            Label(Make("Line " + i, bootLines), "BOOT " + i.ToString("00") + " ... OK");

        var app = Panel("Chat App", canvas, new Vector3(1, 0, 1));
        loadBar.application = app;
        loadBar.logoGroup = logoGroup;
        var calls = Make("Calls", app.gameObject, 40, 600);
        calls.AddComponent<CallController>();
        for (var i = 1; i <= 2; i++)
        {
            var icon = Make("Call Icon " + i, calls);
            icon.AddComponent<Image>();
            Label(Make("Call Icon " + i + " Label", icon), string.Empty);
        }
        var next = Make("Next", app.gameObject);
        var nextButton = next.AddComponent<Button>();
        loadBar.acceptNextButton = nextButton;
        Label(Make("Next Label", next), "OPEN NEXT >>");

        var profile = Panel("Profile", app.gameObject, Vector3.zero);
        var clientWindow = Panel("Client Window", app.gameObject, Vector3.zero);
        var clientText = Make("Client Text", clientWindow.gameObject);
        Label(clientText, string.Empty);
        var clientType = clientText.AddComponent<TypeText>();
        clientType.playSound = true;
        var replyWindow = Panel("Reply Window", app.gameObject, Vector3.zero);
        var replies = new List<TextButton>();
        for (var i = 1; i <= 4; i++)
        {
            var reply = Make("Reply " + i, replyWindow.gameObject);
            Label(reply, string.Empty).color = Color.green;
            reply.AddComponent<TypeText>();
            replies.Add(reply.AddComponent<TextButton>());
        }
        var endCall = Make("End Call", replyWindow.gameObject);
        Label(endCall, "END CALL");
        var endCallButton = endCall.AddComponent<TextButton>();
        endCallButton.IsTerimateCallButton = true;

        var moodBar = Panel("Mood Bar", app.gameObject, Vector3.zero);
        var meter = moodBar.gameObject.AddComponent<MoodMeter>();
        meter.sadColor = Color.red;
        meter.happyColor = Color.green;
        var slots = Make("Slots", moodBar.gameObject);
        for (var i = 1; i <= 9; i++)
            Make("Slot " + i, slots).AddComponent<Image>();
        meter.slots = slots.transform;
        meter.happyFace = Make("Happy Face", moodBar.gameObject).AddComponent<Image>();
        meter.sadFace = Make("Sad Face", moodBar.gameObject).AddComponent<Image>();

        var record = Make("Record", app.gameObject).AddComponent<DailyRecord>();
        record.successImage = Make("Success Image", record.gameObject).AddComponent<Image>();
        record.successText = Label(Make("Success Text", record.gameObject), string.Empty);
        record.failImage = Make("Fail Image", record.gameObject).AddComponent<Image>();
        record.failText = Label(Make("Fail Text", record.gameObject), string.Empty);

        var blood = Make("Blood", canvas).AddComponent<Image>();
        blood.color = Color.red;
        blood.gameObject.SetActive(false);
        var cover = Make("Cover", canvas).AddComponent<Image>();
        cover.color = Color.black;

        var game = Make("Game");
        var bootUp = game.AddComponent<BootUp>();
        bootUp.distorionEffect = bootDistortion;
        bootUp.screen = cover;
        bootUp.startUpSound = Clip("Start Up", 1.5f);
        bootUp.appRoot = loader;
        bootUp.appButton = appButton;

        var chat = game.AddComponent<ChatController>();
        chat.callTimes = new List<string> { "09:02", "09:17" };
        chat.avatar = Make("Avatar", profile.gameObject).AddComponent<Image>();
        chat.nameText = Label(Make("Name", profile.gameObject), string.Empty);
        chat.ageText = Label(Make("Age", profile.gameObject), string.Empty);
        chat.yearsText = Label(Make("Years", profile.gameObject), string.Empty);
        chat.augmentationsText = Label(Make("Augmentations", profile.gameObject), string.Empty);
        chat.timeText = Label(Make("Time", profile.gameObject), string.Empty);
        chat.clientResponse = clientType;
        chat.nextButton = nextButton;
        chat.endCallButton = endCallButton;
        chat.ClientResponseWindow = clientWindow;
        chat.MyResponseWindow = replyWindow;
        chat.profileWindow = profile;
        chat.moodMeterBar = moodBar;
        chat.responseList = replies;

        var hack = game.AddComponent<HackEnding>();
        hack.distortionTextures = new List<Texture2D> { Blank("Hack 1"), Blank("Hack 2"), Blank("Hack 3") };
        hack.convo = Clip("Hack Convo", 5);
        hack.distortion = hackDistortion;
        var techNeck = game.AddComponent<TechNeckEnding>();
        techNeck.blood = blood;
        techNeck.deathAudio = Clip("Tech Neck Death", 20);
        techNeck.distortion = bootDistortion;
        var cyberBabe = game.AddComponent<CyberBabeEnding>();
        cyberBabe.convo = Clip("Cyber Babe Convo", 15);
        cyberBabe.distortion = bootDistortion;

        var tree = Make("DialogueTree");
        tree.AddComponent<DialogueTree>();

        var mara = Caller(tree, "Mara Voss", 0, 34, 6, "Mara",
            "Left eye", "Optik Mk III", "Right arm", "Servo 9", "Spine", "NeuroLink 2", "Heart", "Pulse 4");
        var m8 = Entry(mara, "Bye.", 0, -80);
        var m7 = Me(mara, "Goodbye then.", 0, -60, -1, m8);
        var m6 = Entry(mara, "Very funny.", 0, -40, m7);
        var m5a = Entry(mara, "They're gone! Thank you so much.", -30, -60);
        var m5b = Entry(mara, "Still there. Whatever.", -10, -60);
        var m4 = Evaluator(mara, -20, -40, 5, m5a, m5b);
        var m1 = Me(mara, "Let me reset your ad filter.", -20, -20, 2, m4);
        var m2 = Me(mara, "Have you tried blinking?", 0, -20, -2, m6);
        var m3 = Me(mara, "Sorry, could you say that again?", 20, -20, 0);
        m3.goToBeginning = true;
        mara.dialogueRoot = Entry(mara, "Hi. My eye implant keeps showing me adverts.", 0, 0, m1, m2, m3);

        var jax = Caller(tree, "Jax Orin", 100, 22, 2, "Jax",
            "Neck", "CoolCore 1", "Left hand", "Grip 5", "Ears", "Echo 2", "Skin", "Lumen 3");
        var j6 = Entry(jax, "Thanks, I feel better already.", -10, -60);
        var j7 = Entry(jax, "It is getting hotter...", 10, -60);
        var j5 = Evaluator(jax, 0, -40, 5, j6, j7);
        var j8 = Entry(jax, "It is 0000. Wait, what is happening to my screen?", 20, -40);
        var j1 = Me(jax, "Just ignore it, it will cool down.", -30, -20, -3, j5);
        j1.ending = Ending.TechNeck;
        var j2 = Me(jax, "Come to our clinic, we will look after you.", -10, -20, 1, j5);
        j2.ending = Ending.CyberBabe;
        var j3 = Me(jax, "Read me your access code and I will fix it remotely.", 10, -20, 0, j8);
        j3.ending = Ending.Hacked;
        var j4 = Me(jax, "I have booked you a repair slot for tomorrow.", 30, -20, 1, j5);
        jax.dialogueRoot = Entry(jax, "My neck implant is overheating. What do I do?", 0, 0, j1, j2, j3, j4);

        Make("Arrows").AddComponent<Arrows>();
        var arrow = Make("Arrow");
        var arrowShape = arrow.AddComponent<Arrow>();
        arrowShape.shaft = Make("Shaft", arrow).transform;
        arrowShape.head = Make("Head", arrow).transform;
        Host.Asset(arrow, "Arrow");
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Text Label(GameObject go, string text)
    {
        var label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Lerp Panel(string name, GameObject parent, Vector3 scaleFrom)
    {
        var lerp = Make(name, parent).AddComponent<Lerp>();
        lerp.scaleFrom = scaleFrom;
        lerp.lerpIn = false;
        return lerp;
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static Texture2D Blank(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }

    static Character Caller(GameObject tree, string name, float x, int age, int years, string avatar, params string[] augmentations)
    {
        var go = Make(name, tree, x, 0);
        var character = go.AddComponent<Character>();
        character.CharacterName = name;
        character.Age = age;
        character.yearsAugmented = years;
        character.avatar = Sprite.Create(Blank(avatar), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        character.avatar.name = avatar;
        character.aug1_Organ = augmentations[0];
        character.aug1_Model = augmentations[1];
        character.aug2_Organ = augmentations[2];
        character.aug2_Model = augmentations[3];
        character.aug3_Organ = augmentations[4];
        character.aug3_Model = augmentations[5];
        character.aug4_Organ = augmentations[6];
        character.aug4_Model = augmentations[7];
        var preview = go.AddComponent<CharacterDebug>();
        preview.avatar = Make("Preview Avatar", go).AddComponent<Image>();
        preview.nameText = Label(Make("Preview Name", go), string.Empty);
        preview.ageText = Label(Make("Preview Age", go), string.Empty);
        preview.yearsAugementedText = Label(Make("Preview Years", go), string.Empty);
        preview.augmentationsText = Label(Make("Preview Augmentations", go), string.Empty);
        return character;
    }

    /// <summary>A client line (or, through Me and Evaluator, any entry) laid out below its caller.</summary>
    static DialogueEntry Entry(Character caller, string line, float x, float y, params DialogueEntry[] responses)
    {
        var go = Make(line, caller.gameObject, x, y);
        Label(go, line);
        var entry = go.AddComponent<DialogueEntry>();
        entry.responses = new List<DialogueEntry>(responses);
        entry.moodAffectText = Label(Make("Mood Label", go), string.Empty);
        return entry;
    }

    static DialogueEntry Me(Character caller, string line, float x, float y, int moodEffect, params DialogueEntry[] responses)
    {
        var entry = Entry(caller, line, x, y, responses);
        entry.isMyResponse = true;
        entry.moodEffect = moodEffect;
        return entry;
    }

    static DialogueEntry Evaluator(Character caller, float x, float y, int value, DialogueEntry good, DialogueEntry bad)
    {
        var entry = Entry(caller, string.Empty, x, y, good, bad);
        entry.isMoodEvaluator = true;
        entry.moodEvaluationValue = value;
        return entry;
    }
}
