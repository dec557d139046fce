/*
 * Runs the power-on sequence. Start activates a full-screen cover image and starts the looping
 * ambience. The first mouse click plays the start-up and switch sounds, fades the cover out and
 * runs a short burst of distortion. The app button slides the app root in and starts the load bar.
 * The static SwitchOff clears the music flag and brings the cover back at full alpha.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BootUp : SingletonMono<BootUp>
{
    public DistortionEffect distorionEffect;
    public Image screen;
    public AudioClip startUpSound;
    public Lerp appRoot;
    public Button appButton;

    /// <summary>
    /// Cleared on the first click, so the start-up sequence runs only once.
    /// </summary>
    bool off = true;

	// Use this for initialization
    void Awake()
    {
        appButton.onClick.AddListener(OpenApllication);
    }

	void Start () 
    {
        screen.gameObject.gameObject.SetActive(true);
        SoundController.PlaySound(SingletonMono<SoundController>.Instance.ambience, 5, 1, true);
	}

    void OpenApllication()
    {
        // Disabling the button stops a second click from starting the load again.
        appButton.interactable = false;
        SoundController.PlaySound(SingletonMono<SoundController>.Instance.click, 0.5f, 1, false);
        appRoot.lerpIn = true;
        LoadBar.RunLoad();
    }

	
	// Update is called once per frame
	void Update () 
    {
        if (off && Input.GetMouseButtonDown(0))
        {
            off = false;
            SoundController.PlaySound(startUpSound, 0.5f);
            SoundController.PlaySound(SingletonMono<SoundController>.Instance.Switch, 1, 1, false);
            StartCoroutine(WarmScreen());
            StartCoroutine(AnimateDistortion());
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Q re-applies the current width and height with full-screen on.
            Screen.SetResolution(Screen.width, Screen.height, true);
        }
	}

    IEnumerator AnimateDistortion()
    {
        distorionEffect.intensity = 0;
        var timer = 0f;
        while (timer < 1)
        {
            timer += Time.deltaTime * 0.25f;
            // Intensity is added to on every frame rather than set, so it climbs fast. The timer
            // gains a quarter of deltaTime, so it reaches 1 after about four seconds, and then
            // intensity drops back to 0.
            distorionEffect.intensity += 500 + timer * 2000;
            yield return null;
        }
        distorionEffect.intensity = 0;
        yield return null;
    }

    IEnumerator WarmScreen()
    {
        while (screen.color.a > 0)
        {
            var color = screen.color;
            // Alpha falls by 3 per second, so a fully opaque cover clears in about a third of a
            // second; the object is then deactivated.
            color.a -= Time.deltaTime * 3;
            screen.color = color;
            yield return null;
        }

        screen.gameObject.gameObject.SetActive(false);
        print("WarmScreen");
    }

    /// <summary>
    /// Reactivates the cover at alpha 1 and plays the switch sound. ChatController's plain ending
    /// calls it before it reloads the scene.
    /// </summary>
    public static void SwitchOff()
    {
        SingletonMono<SoundController>.Instance.musicPlaying = false;
        SoundController.PlaySound(SingletonMono<SoundController>.Instance.Switch, 1, 1, false);
        SingletonMono<BootUp>.Instance.screen.gameObject.SetActive(true);
        var color = SingletonMono<BootUp>.Instance.screen.color;
        color.a = 1;
        SingletonMono<BootUp>.Instance.screen.color = color;
        print(" SwitchOff " + SingletonMono<BootUp>.Instance.screen.gameObject);

    }
}
