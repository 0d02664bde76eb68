// Stand-in for Unity's engine services: Time, PlayerPrefs (kept in a file the host names), Application,
// Screen, Input, Debug, Resources and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>The file the prefs live in; setting it loads what the file holds.</summary>
        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (file == null || !File.Exists(file)) return;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), text = Unescape(parts[2]);
                    if (parts[0] == "int") values[key] = int.Parse(text);
                    else if (parts[0] == "float") values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    else values[key] = text;
                }
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            // Unlike Unity, which always saves to its platform store, nothing is written until
            // FilePath names a file.
            if (file == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string text = kv.Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed values: the game always sees a desktop Linux player, whatever it runs on.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Only reports the link; nothing opens, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Engine.Report("open URL: " + url); }

        public static void Quit()
        {
            // Unity would end the player; here only a flag is set for the host to read.
            Engine.QuitRequested = true;
            Engine.Report("application quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait 1080 by 1920 screen, not the real window as in Unity.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// No touches ever: input comes only as a mouse tap.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>A touch for the next frame: the mouse goes down (and up) at this screen point.</summary>
        public static void Tap(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            mouseDown = true;
        }

        internal static void EndFrame() { mouseDown = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        internal static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }

        internal static void LogException(Exception e)
        {
            Engine.Errors.Add(e);
            Console.Error.WriteLine("EXCEPTION: " + e);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Adds an asset under Resources/, as a build would hold it.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        /// <summary>A missing sound under Audio/ is a blank clip of this many seconds.</summary>
        const float BlankSoundLength = 5f;

        /// <summary>
        /// Unlike Unity, which gives null for a missing asset, a sprite, clip or texture that was
        /// never registered is made blank, cached and returned.
        /// </summary>
        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : path.StartsWith("Audio/") ? Load<AudioClip>(path) : null; }

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object o) && o is T t) return t;
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip) || typeof(T) == typeof(Texture))
            {
                T blank = (T)Activator.CreateInstance(typeof(T), true);
                blank.name = path;
                if (blank is AudioClip sound && path.StartsWith("Audio/")) sound.length = BlankSoundLength;
                assets[path] = blank;
                return blank;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
