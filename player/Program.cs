using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine player's part: loads the scene, runs frames and takes typed commands, one a line:
/// click, press NAME, hover NAME, key KEY, wait SECONDS, resize W H, screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Levels.Add(MainScene.Build);
        Host.Load(0);
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            KeyCode key;
            switch (words[0])
            {
                case "":
                    break;
                case "click":
                    Host.Click();
                    break;
                case "press":
                case "hover":
                    var target = GameObject.Find(argument);
                    if (target == null)
                        Console.WriteLine("No active object named \"" + argument + "\"");
                    else if (words[0] == "press")
                        Host.Press(target);
                    else
                        Host.Hover(target);
                    break;
                case "key":
                    if (Enum.TryParse(argument, out key))
                        Host.Key(key);
                    else
                        Console.WriteLine("No key named \"" + argument + "\"");
                    break;
                case "wait":
                    Host.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "resize":
                    var size = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Host.Resize(int.Parse(size[0]), int.Parse(size[1]));
                    break;
                case "screen":
                    var view = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
                    Console.WriteLine("Screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed")
                        + ", view " + view.x + " " + view.y + " " + view.width + " " + view.height);
                    var playing = new System.Collections.Generic.List<string>();
                    foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
                        if (source.isPlaying)
                            playing.Add(source.clip.name + " " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
                    Console.WriteLine("Playing: " + string.Join(", ", playing));
                    Show(GameObject.Find("Canvas").transform);
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
    }

    /// <summary>Prints each visible Text and Image below t, in order, each Image with its position.</summary>
    static void Show(Transform t)
    {
        var group = t.GetComponent<CanvasGroup>();
        if (!t.gameObject.activeSelf || t.localScale.x == 0 || t.localScale.y == 0 || (group != null && group.alpha == 0))
            return;
        var image = t.GetComponent<Image>();
        if (image != null && image.enabled)
            Console.WriteLine("[" + t.name + (image.sprite != null ? " " + image.sprite.name : string.Empty)
                + " at " + Math.Round(t.position.x) + " " + Math.Round(t.position.y) + "]");
        var text = t.GetComponent<Text>();
        if (text != null)
            Console.WriteLine(t.name + ": " + string.Join(" / ", text.text.Split('\n', StringSplitOptions.RemoveEmptyEntries)));
        for (var i = 0; i < t.childCount; i++)
            Show(t.GetChild(i));
    }
}
