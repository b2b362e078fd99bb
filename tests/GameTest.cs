using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the game from the start program, on a data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Engine.dataFolder = data;
        Environment.SetEnvironmentVariable("PLAY_GAMES_DECLINE", null);
    }

    /// <summary>Starts the game anew, as a device would, runs the commands and returns what was printed.</summary>
    protected string Launch(params string[] commands) { return Capture(Program.Launch) + Run(commands); }

    /// <summary>Starts the game and presses Play.</summary>
    protected string InGame(params string[] commands) { return Launch("click Play", "wait 0.1") + Run(commands); }

    protected string Run(params string[] commands)
    {
        return Capture(() => { foreach (string command in commands) Program.Run(command); });
    }

    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string TextOf(string name) { return Find<Text>(name).text; }

    /// <summary>The data of the one cloud save.</summary>
    protected string Cloud()
    {
        JsonElement saves = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "playgames.json"))).RootElement.GetProperty("Saves");
        return Encoding.ASCII.GetString(saves.EnumerateObject().Single().Value.GetProperty("Data").GetBytesFromBase64());
    }

    protected static Save State { get { return SaveManager.Instance.state; } }

    public void Dispose() { Directory.Delete(data, true); }
}
