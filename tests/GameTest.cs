using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs and the example's scenes, and reads what the game
/// prints and logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    protected readonly StringWriter Printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Printed);
        Console.SetError(Printed);
        Scenes.Register();
        EngineHost.Reset(null);
        GameConstants.LevelNo = 0;
        GameConstants.TotalLevel = 8;
        GameConstants.LevelLockFrom = 1;
        AppStore.Paid = false;
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
    }

    protected static void Load(string scene)
    {
        EngineHost.Load(scene);
        EngineHost.Step();
    }

    /// <summary>The example's commands, as a player types them.</summary>
    protected static string Do(params string[] commands) { return string.Join("\n", commands.Select(Commands.Run)); }

    protected static GameObject Find(string name) { return EngineHost.Find(name); }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static bool Active(string name) { return Find(name).activeInHierarchy; }

    protected static string Text(string name) { return Get<Text>(name).text; }

    protected static GameController Game { get { return Get<GameController>("GameController"); } }

    protected static void At(string name, float x, float y, float z)
    {
        Assert.True(Vector3.Distance(Find(name).transform.position, new Vector3(x, y, z)) < 0.01f, name + " is at " + Find(name).transform.position);
    }

    protected static void AllUnder(string passengers, string parent)
    {
        Assert.All(Enumerable.Range(1, 5), i => Assert.Equal(parent, Find(passengers + i).transform.parent.name));
    }

    /// <summary>GamePlay at the given level, past the blackout.</summary>
    protected static void StartLevel(int level)
    {
        PlayerPrefs.SetInt("levelNo", level);
        Load("GamePlay");
        EngineHost.Run(1);
    }

    /// <summary>Objective shown and confirmed, so the timer runs.</summary>
    protected static void StartTimer()
    {
        Do("send BlackOutHandler ShowO", "click OK", "wait 0.6");
    }

    /// <summary>Level 0's pick-up stop: parked, doors opened, five passengers seated, doors closed.</summary>
    protected static void PickUp()
    {
        Do("move PlayerCar 20 0 0", "wait 2.1", "click DoorsButton", "wait 12", "click DoorsButton", "wait 3");
    }
}
