using System;
using System.IO;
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

    /// <summary>Quits the app (its prefs are saved) and starts it again on the same saved game.</summary>
    public Launch Restart()
    {
        Session.End();
        return new Launch(Prefs);
    }

    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
