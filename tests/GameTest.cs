using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew through the player, with its own PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("snakeandladder").FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("SNAKE_LADDER_PREFS", Path.Combine(dir, "prefs.json"));
        Environment.SetEnvironmentVariable("SNAKE_LADDER_REMOTE_CONFIG", Path.Combine(dir, "remote.json"));
        Host.Output = null;
    }

    protected string RemoteConfig { get { return Path.Combine(dir, "remote.json"); } }

    /// <summary>A new run of the player; prepare runs before scene 0, on a clean engine.</summary>
    protected void Start(Action prepare = null, int seed = 1)
    {
        Host.Reset(typeof(MainScreen).Assembly);
        UnityEngine.Random.InitState(seed);
        prepare?.Invoke();
        Player.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Execute(command);
    }

    protected static string TextAt(string path) { return Host.Find(path).GetComponent<Text>().text; }

    protected static bool Shown(string path) { GameObject g = Host.Find(path); return g != null && g.activeInHierarchy; }

    protected static bool Logged(string line) { return Host.Lines.Any(l => l.Contains(line)); }

    public void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Directory.Delete(dir, true);
    }
}
