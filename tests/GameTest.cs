using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests play it one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start's scenes through its own commands, on a fresh save.</summary>
public abstract class GameTest
{
    readonly StringWriter _output = new StringWriter();
    int _read;

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "parking-test-" + Guid.NewGuid());
        Application.absoluteURL = "";
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(_output);
    }

    /// <summary>Starts the game (again, as after a restart) and waits past the splash.</summary>
    protected string Start(params string[] args)
    {
        Application.persistentDataPath = Application.persistentDataPath;
        Program.Boot(args);
        return Run("wait 2.5");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
        string text = _output.ToString().Substring(_read);
        _read += text.Length;
        return text;
    }

    /// <summary>Gas for two seconds, then brake to a stop: about 12 units straight ahead.</summary>
    protected string Drive()
    {
        return Run("send ReferenceManager PressedGas", "wait 2", "send ReferenceManager ReleaseGas",
            "send ReferenceManager PressedBrake", "wait 1", "send ReferenceManager ReleasedBrake", "wait 0.5");
    }

    protected static GameObject Find(string name)
    {
        return Host.Objects.First(o => o.name == name);
    }

    protected static string Screen()
    {
        return Menu.Instance.transform.Cast<Transform>().Single(s => s.gameObject.activeSelf).name;
    }
}
