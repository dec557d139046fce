/*
 * Xunit tests that drive the game through the Game and Host helpers. Each test loads a fresh game,
 * moves it forward with helper calls, then checks fields, on-screen text, played clips or logged
 * output. Host steps and waits advance time so that delayed effects land before the asserts run.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void TechNeckIsNeverReplacedAndHackedOnlySetsTheHack()
    {
        Game.Load();
        var chat = ChatController.Instance;
        // Hacked leaves the ending at None and only sets the private hacked flag.
        ChatController.SetEnding(Ending.Hacked);
        Assert.Equal(Ending.None, chat.ending);
        Assert.True(Game.Private<bool>(chat, "hacked"));
        ChatController.SetEnding(Ending.CyberBabe);
        Assert.Equal(Ending.CyberBabe, chat.ending);
        // Once TechNeck is set, the later CyberBabe and None calls leave it in place.
        ChatController.SetEnding(Ending.TechNeck);
        Assert.Equal(Ending.TechNeck, chat.ending);
        ChatController.SetEnding(Ending.CyberBabe);
        ChatController.SetEnding(Ending.None);
        Assert.Equal(Ending.TechNeck, chat.ending);
    }

    [Fact]
    public void AMoodAtTheEvaluatorsValueTakesTheBadReply()
    {
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        // A mood of 3 counts as bad here, so reply 1 gets the sulky answer.
        MoodMeter.Instance.currentMood = 3;
        Game.Reply(1);
        Assert.Equal("Still there. Whatever.", Game.Text("Client Text"));
    }

    [Fact]
    public void TheMoodStaysWithinZeroToNine()
    {
        Game.Load();
        MoodMeter.AdjustMood(20);
        // The step lets the clamp apply: +20 ends at 9, and -30 then ends at 0.
        Host.Step();
        Assert.Equal(9, MoodMeter.Instance.currentMood);
        MoodMeter.AdjustMood(-30);
        Host.Step();
        Assert.Equal(0, MoodMeter.Instance.currentMood);
    }

    /// <summary>
    /// These cases test the bounds: under 20 is short, 20 to 99 is medium, and 100 or more is long.
    /// </summary>
    [Theory]
    [InlineData(19, "Keyboard Short")]
    [InlineData(20, "Keyboard Medium")]
    [InlineData(99, "Keyboard Medium")]
    [InlineData(100, "Keyboard Long")]
    public void TheKeyboardSoundFollowsTheReplysLength(int length, string clip)
    {
        Game.Load();
        var reply = Game.Get<TextButton>("Reply 1");
        reply.message = new string('x', length);
        reply.OnPointerClick(null);
        Assert.True(Game.Played(clip));
    }

    [Fact]
    public void AReplyTakesNoClickBeforeItsTextIsTyped()
    {
        Game.Load();
        Game.OpenApp();
        Host.Press(Game.Find("Next"));
        // Half a second is too short for the typing to finish, so the press must play no keyboard
        // clip and leave the button in place.
        Host.Wait(0.5f);
        Host.Press(Game.Find("Reply 1"));
        Assert.False(Game.Played("Keyboard"));
        Assert.NotNull(Game.Find("Reply 1"));
    }

    [Fact]
    public void AppIconAndNextTakeNoSecondPress()
    {
        Game.Load();
        Game.OpenApp();
        Game.TakeCall();
        // Clearing the log means only sounds made after the repeat presses can count.
        Game.Output.GetStringBuilder().Clear();
        Host.Press(Game.Find("App Icon"));
        Host.Press(Game.Find("Next"));
        Host.Wait(1);
        Assert.False(Game.Played("Intro Sting"));
        Assert.False(Game.Played("Click"));
        Assert.NotNull(Game.Find("Call Icon 2"));
        Assert.Equal("Hi. My eye implant keeps showing me adverts.", Game.Text("Client Text"));
    }

    [Theory]
    [InlineData(2, "Cyber Babe Convo")]
    [InlineData(4, null)]
    public void WithoutTechNeckTheDayEndsWithCyberBabeOrPlainSwitchOff(int reply, string convo)
    {
        Game.Load();
        Game.ReachJax();
        Game.Reply(reply);
        var game = Game.Find("Game");
        Game.EndCall();
        // Twenty-five seconds covers the closing sequence, and the Game object captured earlier
        // must then compare as destroyed.
        Host.Wait(25);
        Assert.True(Game.Played("Voice Good Job"));
        Assert.Equal(convo != null, Game.Played("Cyber Babe Convo"));
        Assert.False(Game.Played("Tech Neck Death"));
        Assert.Contains("SwitchOff", Game.Output.ToString());
        Assert.True(game == null);
    }
}
