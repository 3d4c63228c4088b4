// The start: does Unity's part for the game's scripts. It builds the scenes (Scenes.cs), runs frames
// and hands the player's input in, one command a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Boot runs outside the try below, so a bad --platform name throws out of Main before any
        // command is read.
        Boot(args);
        string line;
        // Reading stops at the end of input or at a line that is just quit, with spaces around it
        // allowed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A failing command only prints its exception, and the loop goes on with the next
                // line.
                Console.WriteLine("[exception] " + e);
            }
        }
    }

    /// <summary>Takes --url ADDRESS and --platform NAME, registers the scenes and loads "Splash".</summary>
    public static void Boot(params string[] args)
    {
        // Each flag needs a word after it, so a flag given last without its value is ignored; any
        // other word is skipped one at a time.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--url") Application.absoluteURL = args[++i];
            else if (args[i] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true);
        }
        Time.time = 0;
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        Host.RegisterScene("Splash", Scenes.Splash);
        Host.RegisterScene("Game", Scenes.Game);
        Host.LoadScene("Splash");
    }

    public static void Run(string line)
    {
        // The line splits into at most four words, at runs of spaces; the fourth keeps the rest of
        // the line, spaces included, so the argument of send may hold spaces.
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames of Host.FrameTime, rounded to the nearest: wait 1 runs 50
                // frames, and a zero or negative wait runs none.
                for (int frames = (int)Math.Round(Number(words[1]) / Host.FrameTime); frames > 0; frames--) Host.Frame();
                break;
            case "click":
                // Everything after the six characters of click and its space is the label, so a
                // label may contain spaces.
                string label = line.Trim().Substring(6);
                // Only what the last frame drew can be clicked; with no match, FirstOrDefault
                // gives the default pair, whose Value is null.
                var button = Host.Drawn.FirstOrDefault(d => d.Value.StartsWith("button \"" + label + "\""));
                if (button.Value == null) Console.WriteLine("no button " + label);
                else
                {
                    // The click lands on the button's centre and is taken by a GUI.Button during
                    // the frame that follows.
                    Host.Click = button.Key.center;
                    Host.Frame();
                }
                break;
            case "touch":
            case "drag":
                Input.touches = new[] { new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved } };
                Host.Frame();
                // After its one frame the touch reads as Stationary, so later waits don't see
                // Began or Moved again.
                Input.touches[0].phase = TouchPhase.Stationary;
                break;
            case "lift":
                // Lifting with no finger down does nothing and runs no frame.
                if (Input.touches.Length == 0) return;
                Input.touches[0].phase = TouchPhase.Ended;
                Host.Frame();
                // Exactly one frame sees the Ended phase, then no touch remains.
                Input.touches = new Touch[0];
                break;
            case "send":
                // A uGUI button wired in the scene: the message goes to the object, then a frame runs.
                Host.Objects.First(o => o.name == words[1]).SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                Host.Frame();
                break;
            case "screen":
                Menu menu = Menu.Instance;
                // Lists the names of the menu's active children, which Menu.Activate keeps to one,
                // then every GUI call the last frame drew, with its rectangle.
                if (menu) Console.WriteLine("screen " + string.Join(", ", menu.transform.Cast<Transform>().Where(s => s.gameObject.activeSelf).Select(s => s.name)));
                foreach (var drawn in Host.Drawn) Console.WriteLine(drawn.Value + " at " + drawn.Key);
                break;
            case "look":
                Look(Host.Objects.First(o => o.name == words[1]));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Look(GameObject go)
    {
        Vector3 f = go.transform.forward;
        // Heading is the angle of forward in degrees, 0 along +z and 90 along +x: forward (-1,0,0)
        // gives an atan2 of -90, which +360 and %360 turn into 270.
        string text = string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2} heading {3:F0}", go.name,
            go.activeInHierarchy ? "active" : "inactive", go.transform.position, (Math.Atan2(f.x, f.z) * 180 / Math.PI + 360) % 360);
        if (go.rigidbody) text += string.Format(CultureInfo.InvariantCulture, " speed {0:F1}", go.rigidbody.velocity.magnitude);
        if (go.renderer)
        {
            text += string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", go.renderer.material.color.a);
            if (go.renderer.material.mainTexture) text += " texture " + go.renderer.material.mainTexture.name;
            if (!go.renderer.enabled) text += " hidden";
        }
        Console.WriteLine(text);
    }

    static float Number(string word)
    {
        // Invariant culture, so a dot is the decimal separator whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static object Argument(string word)
    {
        bool flag;
        int whole;
        float number;
        // The order decides the type: true becomes a bool, 3 an int, 2.5 a float only after the
        // int parse fails, and anything else stays a string.
        if (bool.TryParse(word, out flag)) return flag;
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole)) return whole;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
        return word;
    }
}
