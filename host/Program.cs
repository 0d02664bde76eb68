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
/// Options: --prefs FILE (where the saved game lives; default playerprefs.txt); --robot 1 or 2 places
/// that story-checking robot in the scene (a developer tool: it wipes the prefs file).
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        int robot = 0;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--robot") robot = int.Parse(args[i + 1]);
        }

        Session session = new Session(Console.Out, prefs);
        session.Start();
        if (robot > 0) session.AddRobot(robot);
        string line;
        while ((line = Console.In.ReadLine()) != null)
            if (!session.Run(line)) break;
        session.End();
        return 0;
    }
}
