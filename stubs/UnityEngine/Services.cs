// Stand-in for the Unity engine, not Unity itself: the engine services that the game's scripts call
// (time, screen, input, saved preferences, application, log, IMGUI, Android bridge).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public static class Input
    {
        /// <summary>Set by the host each frame.</summary>
        public static Touch[] touches = new Touch[0];
    }

    /// <summary>Kept in a file under Application.persistentDataPath, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.LastIndexOf('\t');
                        values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        internal static void Reload() { values = null; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Application
    {
        /// <summary>The page hosting a web build; set by the host.</summary>
        public static string absoluteURL = "";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        static string _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ParkingGame");
        public static string persistentDataPath
        {
            get { return _persistentDataPath; }
            set { _persistentDataPath = value; PlayerPrefs.Reload(); }
        }

        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

        /// <summary>Loads a scene the host registered, once the current frame is over.</summary>
        public static void LoadLevel(string name) { Host.PendingScene = name; }

        /// <summary>No renderer here: at the end of the frame, when Unity takes the picture, writes a
        /// blank placeholder file in its place.</summary>
        public static void CaptureScreenshot(string filename) { Host.PendingScreenshot = filename; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            font = other.font;
            fontSize = other.fontSize;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
        }
    }

    /// <summary>Records what each frame draws (Host.Drawn); a button is pressed by the host's pending click.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix;

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            string look = style == null || style.normal.background == null ? "" : " " + style.normal.background.name;
            Host.Draw(position, "button \"" + text + "\"" + look);
            if (Host.Click == null || !position.Contains(Host.Click.Value)) return false;
            Host.Click = null;
            return true;
        }

        public static void Label(Rect position, string text) { Host.Draw(position, "label \"" + text + "\""); }

        public static void DrawTexture(Rect position, Texture image)
        {
            Host.Draw(position, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "texture {0} turned {1:F0} alpha {2:F2}", image == null ? "none" : image.name, matrix.rotation, color.a));
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.rotation += angle; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>There is no Java VM here: every Android call throws, as Unity does off a device.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className) { throw new UnityException("No Java VM: cannot load " + className); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new UnityException("No Java VM"); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
