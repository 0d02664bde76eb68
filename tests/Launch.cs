using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game through the host, as a player starts it, with its saved game in a file of
/// its own. Game time runs unpaced, so a test doesn't wait on the clock.
/// </summary>
sealed class Launch
{
    public readonly StringWriter Output = new StringWriter();
    public readonly Session Session;
    public readonly string Prefs;

    public Launch(string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");
        Session = new Session(Output, Prefs, 7) { Paced = false };
        Session.Start();
    }

    /// <summary>Runs the commands and returns what the host printed for them.</summary>
    public string Do(params string[] commands)
    {
        int from = Output.GetStringBuilder().Length;
        foreach (string c in commands) Session.Run(c);
        return Output.ToString().Substring(from);
    }

    /// <summary>Lets time pass until the game shows the cue, then taps; returns what was printed.</summary>
    public string TapOn(string cue, float limit = 5f)
    {
        string printed = "";
        for (float t = 0; t < limit; t += 0.05f)
        {
            if (Session.VisibleTexts().Any(g => g.gameObject.name == "textCue" && ((UnityEngine.UI.Text)g).text == cue)) return printed + Do("tap");
            printed += Do("wait 0.05");
        }
        throw new Xunit.Sdk.XunitException("no " + cue + " within " + limit + " s");
    }

    /// <summary>Quits the app (its prefs are saved) and starts it again on the same saved game.</summary>
    public Launch Restart()
    {
        Session.End();
        return new Launch(Prefs);
    }

    /// <summary>A launch on a saved game holding these prefs ("KEY=value"; digits make an int, quotes a string).</summary>
    public static Launch Saved(params string[] prefs)
    {
        string file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(file, prefs.Select(p =>
        {
            string[] kv = p.Split(new[] { '=' }, 2);
            return (int.TryParse(kv[1], out _) ? "int" : "string") + "\t" + kv[0] + "\t" + kv[1].Trim('"');
        }));
        return new Launch(file);
    }

    // Saved games in story 1 (src/Stories/story1.txt): at the choice, after the right answer at the
    // riddle, and at the reward of the last chapter.
    public static readonly string[] AtChoice = { "SAVED_LINE_1=17", "SAVED_CHAPTER_1=17", "USER_NAME=Ana" };
    public static readonly string[] AtForest = { "SAVED_LINE_1=26", "SAVED_CHAPTER_1=26", "21_LINE_BUTTON_1=2", "USER_NAME=Ana" };
    public static readonly string[] AtRiddle = { "SAVED_LINE_1=38", "SAVED_CHAPTER_1=38", "21_LINE_BUTTON_1=2", "USER_NAME=Ana" };
    public static readonly string[] AtEnd = AtRiddle.Concat(new[] { "SAVED_LINE_1=45", "SAVED_CHAPTER_1=45", "39_ANSWER_1=1", "39_PLAYER_ANSWER_STRING_1=piano" }).ToArray();

    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
