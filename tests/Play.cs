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
}
