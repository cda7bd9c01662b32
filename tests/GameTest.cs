using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        Application.version = "1.0";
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

    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>Seeds the next roll; returns what System.Random gives first for that seed, the roll the dice will show.</summary>
    protected static int NextRoll(int seed)
    {
        UnityEngine.Random.InitState(seed);
        return new System.Random(seed).Next(1, 7);
    }

    protected static bool Logged(string line) { return Host.Lines.Any(l => l.Contains(line)); }

    public void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Directory.Delete(dir, true);
    }
}
