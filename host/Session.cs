using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One launch of the game: loads scene "Sceene1", runs frames and carries out the player's
/// commands, printing what appears or changes on screen and what the game asks of the device.
/// </summary>
public sealed class Session
{
    /// <summary>When set, game time never runs ahead of the clock, so real-time waits pass as they would on a phone.</summary>
    public bool Paced = true;

    readonly TextWriter output;
    readonly Dictionary<Graphic, string> shown = new Dictionary<Graphic, string>();
    readonly List<string> reports = new List<string>();
    int errorsShown;

    public Session(TextWriter output, string prefsFile, int? seed = null)
    {
        this.output = output;
        Engine.Reset();
        ResetStatics();
        if (seed.HasValue) Engine.Seed(seed.Value);
        PlayerPrefs.FilePath = prefsFile;
        Engine.RegisterScene("Sceene1", Scene.Build);
        Engine.Reported += m => reports.Add(m);
        Engine.Animated += Scene.Play;
    }

    /// <summary>A new launch starts with the game's static references empty, as a new process has them.</summary>
    static void ResetStatics()
    {
        foreach (Type t in typeof(GM).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters || (t.Namespace ?? "").StartsWith("UnityEngine") || (t.Namespace ?? "").StartsWith("DG") || t.Namespace == "EZ_Pooling" || t.Namespace == "TalroDor.social") continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType && f.FieldType != typeof(string))
                    f.SetValue(null, null);
        }
    }

    /// <summary>Starts the app: the scene loads and its first frame runs.</summary>
    public void Start()
    {
        Engine.LoadScene("Sceene1");
        Engine.Frame();
        PrintChanges();
    }

    /// <summary>
    /// Places a story-checking robot (1 or 2) in the scene, as a developer would in the editor, with
    /// its prefab under Resources "RobotLoopFinder" for the robots it spawns; both walk story 1.
    /// They wipe the prefs as they go, so they want a prefs file of their own.
    /// </summary>
    public void AddRobot(int which)
    {
        Type robot = which == 2 ? typeof(LoopFinderRobot2) : typeof(LoopFinderRobot);
        GameObject prefab = Engine.CreateAsset("RobotLoopFinder");
        foreach (GameObject holder in new[] { prefab, new GameObject("RobotLoopFinder") })
        {
            Component placed = Engine.AddComponent(holder, robot);
            if (placed is LoopFinderRobot2 second) second.storyToTestTxt = GM.gm.tm.textfileStory1;
        }
        Resources.Register("RobotLoopFinder", prefab);
    }

    /// <summary>Carries out one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return true;
        output.WriteLine("> " + line);
        // A selector in brackets may hold spaces: "Type[some text].Method args".
        int close = line.IndexOf('[') >= 0 && line.IndexOf('[') < (line + " ").IndexOf(' ') ? line.IndexOf("].") : -1;
        int split = line.IndexOf(' ', close < 0 ? 0 : close);
        string[] words = split < 0 ? new[] { line } : new[] { line.Substring(0, split), line.Substring(split + 1) };
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    Screen();
                    break;
                case "tap":
                    string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Input.Tap(xy.Length == 2 ? new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0) : new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0));
                    Step();
                    break;
                case "pause":
                case "resume":
                    Engine.Pause(words[0] == "pause");
                    Step();
                    break;
                case "type":
                    string[] target = rest.Split(new[] { ' ' }, 2);
                    string[] typeField = target[0].Split('.');
                    Component owner = Find(typeField[0]);
                    FieldInfo field = typeField.Length == 2 ? owner.GetType().GetField(typeField[1]) : null;
                    if (!(field?.GetValue(owner) is InputField input)) throw new ArgumentException(target[0] + " is not an input field");
                    input.text = target.Length > 1 ? target[1] : "";
                    Step();
                    break;
                default:
                    Press(words[0], rest);
                    Step();
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException || e is MissingMemberException || e is IndexOutOfRangeException)
        {
            output.WriteLine("  ? " + e.Message);
        }
        return !Engine.QuitRequested;
    }

    /// <summary>A button press: calls the public method on the scene's active object of that type.
    /// "Type[selector].Method" picks the object whose name is the selector or whose text contains it.</summary>
    void Press(string call, string args)
    {
        int dot = call.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("unknown command: " + call);
        Component owner = Find(call.Substring(0, dot));
        string name = call.Substring(dot + 1);
        if (owner is Button sceneButton && name == "onClick" && Scene.OnClick.TryGetValue(sceneButton, out Action click))
        {
            if (sceneButton.interactable) click();
            return;
        }
        if (!((name.StartsWith("On") && name.Contains("Click") || name.EndsWith("Click")) && !Scene.NotWired.Contains(name) || Scene.OtherButtons.Contains(name)))
            throw new ArgumentException(name + " is not a button");
        string[] values = args.Length == 0 ? new string[0] : args.Split(' ');
        MethodInfo method = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == values.Length);
        if (method == null) throw new MissingMethodException(owner.GetType().Name + " has no button " + name);
        if (Scene.Buttons.TryGetValue(owner.GetType().Name + "." + name, out var buttons)
            && !buttons(owner).Any(b => b != null && b.gameObject.activeInHierarchy && (!(b is Behaviour be) || be.enabled) && (!(b is Selectable s) || s.interactable)))
        {
            output.WriteLine("  (the button can't be pressed now)");
            return;
        }
        object[] parameters = method.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try { method.Invoke(owner, parameters); }
        catch (TargetInvocationException e) { Engine.Errors.Add(e.InnerException); Console.Error.WriteLine("EXCEPTION: " + e.InnerException); }
    }

    /// <summary>The scene's active script of a type: "Type", or "Type[selector]".</summary>
    public static Component Find(string spec)
    {
        string selector = null;
        int open = spec.IndexOf('[');
        if (open >= 0)
        {
            selector = spec.Substring(open + 1, spec.Length - open - 2);
            spec = spec.Substring(0, open);
        }
        Type type = typeof(GM).Assembly.GetTypes().FirstOrDefault(t => t.Name == spec && typeof(Component).IsAssignableFrom(t));
        if (type == null) throw new ArgumentException("no script named " + spec);
        foreach (GameObject go in Engine.AllSceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            Component c = Engine.GetComponent(go, type);
            if (c == null) continue;
            if (selector == null || go.name == selector || Texts(go).Any(t => t.text.Contains(selector))) return c;
        }
        throw new ArgumentException("no active " + spec + (selector == null ? "" : " with " + selector));
    }

    static IEnumerable<Text> Texts(GameObject go)
    {
        foreach (GameObject g in Subtree(go))
        {
            Text t = g.GetComponent<Text>();
            if (t != null) yield return t;
        }
    }

    static IEnumerable<GameObject> Subtree(GameObject go)
    {
        yield return go;
        foreach (Transform child in go.transform)
            foreach (GameObject g in Subtree(child.gameObject)) yield return g;
    }

    /// <summary>Runs frames for that much game time, printing what appears as it appears.</summary>
    public void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / Engine.FrameTime);
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 1; i <= frames && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
            if (Paced)
            {
                int ahead = (int)(i * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
            PrintChanges(string.Format(CultureInfo.InvariantCulture, "  -- {0:0.00} s", Engine.Time));
        }
    }

    void Step()
    {
        Engine.Frame();
        PrintChanges();
    }

    /// <summary>Every visible text, in hierarchy order, then the gem and potion counters the game keeps.</summary>
    public void Screen()
    {
        foreach (Graphic g in VisibleTexts()) output.WriteLine("  " + Label(g));
        if (GM.gm != null) output.WriteLine("  (gems " + GM.gm.cm._currentGems + ", potions " + GM.gm.cm._currentHearths + ")");
    }

    /// <summary>What is visible: texts on active objects, enabled and not empty, and pictures loaded
    /// from the game's Resources (shown by their path).</summary>
    public static List<Graphic> VisibleTexts()
    {
        List<Graphic> list = new List<Graphic>();
        foreach (GameObject go in Engine.AllSceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            ST_PuzzleTile tile = go.GetComponent<ST_PuzzleTile>();
            if (tile != null) ShowTile(tile);
            Text t = go.GetComponent<Text>();
            if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) list.Add(t);
            Image i = go.GetComponent<Image>();
            if (i != null && i.enabled && i.sprite != null && i.sprite.name.Contains("/")) list.Add(i);
        }
        return list;
    }

    /// <summary>A puzzle tile's label: the piece it holds and where it is, while it is not the empty slot.</summary>
    static void ShowTile(ST_PuzzleTile tile)
    {
        Text label = tile.transform.Find("Tile").GetComponent<Text>();
        label.enabled = tile.GetComponent<Renderer>().enabled;
        label.text = "piece " + (int)(tile.ArrayLocation.y * GM.gm.puzzleGameManager.Width + tile.ArrayLocation.x + 1) + " at " + (int)tile.GridLocation.x + "," + (int)tile.GridLocation.y;
    }

    static string Content(Graphic g) { return g is Text t ? t.text.Replace("\n", " / ") : "[" + ((Image)g).sprite.name + "]"; }

    static string Label(Graphic g) { return g.gameObject.name + ": " + Content(g); }

    void PrintChanges(string heading = null)
    {
        List<string> lines = new List<string>();
        List<Graphic> visible = VisibleTexts();
        foreach (Graphic g in visible)
            if (!shown.TryGetValue(g, out string old) || old != Content(g)) lines.Add("  " + Label(g));
        shown.Clear();
        foreach (Graphic g in visible) shown[g] = Content(g);
        foreach (string r in reports) lines.Add("  [" + r + "]");
        reports.Clear();
        for (; errorsShown < Engine.Errors.Count; errorsShown++)
            lines.Add("  ! " + Engine.Errors[errorsShown].GetType().Name + ": " + Engine.Errors[errorsShown].Message);
        if (lines.Count == 0) return;
        if (heading != null) output.WriteLine(heading);
        foreach (string l in lines) output.WriteLine(l);
    }

    /// <summary>Ends the launch: the app saves its prefs, as Unity does on quit.</summary>
    public void End() { PlayerPrefs.Save(); }
}
