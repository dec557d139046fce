using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scene as the player does and drives it the way a player's commands would.</summary>
static class Game
{
    public static StringWriter Output;

    public static void Load(bool playing = true)
    {
        Host.IsPlaying = playing;
        Host.IsEditor = false;
        Screen.SetResolution(1280, 720, false);
        Output = new StringWriter();
        Console.SetOut(Output);
        Host.Levels.Clear();
        Host.Levels.Add(MainScene.Build);
        Host.Load(0);
        Host.Step();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<Text>(name).text; }
    public static bool Played(string clip) { return Output.ToString().Contains("♪ " + clip); }

    public static T Private<T>(object owner, string field)
    {
        for (var t = owner.GetType(); t != null; t = t.BaseType)
        {
            var found = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (found != null)
                return (T)found.GetValue(owner);
        }
        throw new MissingFieldException(field);
    }

    /// <summary>Switches the monitor on and opens the app until Next shows.</summary>
    public static void OpenApp()
    {
        Host.Click();
        Host.Wait(1);
        Host.Press(Find("App Icon"));
        Host.Wait(8);
    }

    public static void TakeCall()
    {
        Host.Press(Find("Next"));
        Host.Wait(6);
    }

    public static void Reply(int number)
    {
        Host.Press(Find("Reply " + number));
        Host.Wait(4);
    }

    public static void EndCall()
    {
        Host.Press(Find("End Call"));
        Host.Wait(4);
    }

    /// <summary>Opens the app and settles Mara's call with a good reply, so Jax's call is next.</summary>
    public static void ReachJax()
    {
        OpenApp();
        TakeCall();
        Reply(1);
        EndCall();
        TakeCall();
    }
}
