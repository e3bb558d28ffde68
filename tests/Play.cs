using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh on the menu and plays through its commands.</summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Console.SetOut(log);
        Game.Launch();
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Game.Do(line);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static shopManager Shop => shopManager.Instance;

    protected static playerController Player => playerController.Instance;

    // Runs straight into the building ahead three times (with the reset's seed it lets out chasers).
    protected static void WreckTheBuilding() => Do("tap MenuController _StartGame", "drag 0 100", "wait 2.9", "release");

    // Turns about, runs off the edge of the town and sinks until the lose panel shows.
    protected static void Drown() => Do("tap MenuController _StartGame", "drag 100 0", "wait 1.5", "drag 0 100", "wait 7.5", "release");
}
