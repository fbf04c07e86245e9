using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player on a fresh preferences file and keeps what it prints.</summary>
public abstract class PlayerTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly OperatingSystemFamily os = SystemInfo.operatingSystemFamily;
    protected readonly StringWriter output = new StringWriter();
    protected Player player;

    protected PlayerTest()
    {
        Console.SetOut(output);
        PlayerPrefs.path = Path.GetTempFileName();
        player = new Player();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        SystemInfo.operatingSystemFamily = os;
        File.Delete(PlayerPrefs.path);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) player.Run(command);
    }

    /// <summary>Skips the splash: the scene starts on the instructions.</summary>
    protected void StartGame() { Run("click Skip", "wait 1.2"); }

    /// <summary>What `look` shows of the first active object of that name, or null.</summary>
    protected string Look(string name)
    {
        int from = output.GetStringBuilder().Length;
        player.Look();
        return output.ToString().Substring(from).Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Split(' ')[0] == name);
    }

    protected static GameObject Find(string name) { return Engine.All().First(go => go.name == name && go.activeInHierarchy); }
}
