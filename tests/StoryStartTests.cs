/*
 * Checks the opening of story 1 on a fresh launch and on a relaunch. It times lines through
 * cumulative waits and reads the saved line, chapter and start time from PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 and 2: open the app and the story plays itself; a second start resumes it.</summary>
public class StoryStartTests
{
    [Fact]
    public void FreshStartPlaysTheFirstLinesWithTheTypingDelay()
    {
        Launch game = new Launch();
        Assert.Contains("messageTimeText: ", game.Output.ToString());
        // The waits add up: no line at 1.4 s, the first line by 1.6 s, no option at 2.9 s and the
        // option by 3.2 s.
        Assert.DoesNotContain("Speech:", game.Do("wait 1.4"));
        Assert.Contains("Speech: Hey! Is anybody there? What's your name?", game.Do("wait 0.2"));
        Assert.DoesNotContain("textOneOption", game.Do("wait 1.3"));
        Assert.Contains("textOneOption: What's your name?", game.Do("wait 0.3"));
        Assert.Equal(3, PlayerPrefs.GetInt("SAVED_LINE_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("SAVED_CHAPTER_1"));
        Launch.NoErrors();
    }

    [Fact]
    public void SecondStartReplaysTheMessagesAndGoesOn()
    {
        Launch first = new Launch();
        first.Do("wait 4");
        string started = PlayerPrefs.GetString("START_TIME_1");

        Launch second = first.Restart();
        Assert.Contains("Speech: Hey! Is anybody there? What's your name?", second.Output.ToString());
        // The relaunch replays the message with its stored START_TIME_1 and shows it only once.
        Assert.Contains("messageTimeText: " + started, second.Output.ToString());
        Assert.Equal(6, GM.gm.cm._currentHearths);
        Assert.Contains("textOneOption: What's your name?", second.Do("wait 2"));
        Assert.Single(Session.VisibleTexts().OfType<Text>(), t => t.text.StartsWith("Hey!"));
        Launch.NoErrors();
    }
}
