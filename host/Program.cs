using System;

/// <summary>
/// Starts the game and reads the player's commands from standard input, one a line:
///   Type.Method [args]       press a button: calls that public method of the scene's active object
///                            of that type ("Type[name or text].Method" picks one of several)
///   type Type.field text     types into that input field
///   tap [x y]                touches the screen there (default: the centre)
///   wait seconds             lets that much game time pass
///   pause / resume           the app leaves or returns to the foreground
///   screen                   shows every visible text
/// Options: --prefs FILE (where the saved game lives; default playerprefs.txt).
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs") prefs = args[i + 1];

        Session session = new Session(Console.Out, prefs);
        session.Start();
        string line;
        while ((line = Console.In.ReadLine()) != null)
            if (!session.Run(line)) break;
        session.End();
        return 0;
    }
}
