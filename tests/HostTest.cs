using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the console host as a player does, with typed commands, and reads the game's objects.
/// </summary>
public abstract class HostTest : GameTest
{
    protected Host Host;

    protected string Run(params string[] commands)
    {
        if (Host == null)
        {
            Host = new Host();
        }
        string status = null;
        foreach (string command in commands)
        {
            status = Host.Run(command);
        }
        return status;
    }

    /// <summary>
    /// From the start to a running round at full speed; unless asked, nothing spawns on its own.
    /// </summary>
    protected string StartRound(bool spawning = false)
    {
        if (Run("wait 6", "click Play").Contains("Instruction ["))
        {
            Run("click Continue", "click Play");
        }
        if (!spawning)
        {
            Find<SpawnManager>().Set("spawnInterval", float.MaxValue);
        }
        return Run("wait 1");
    }

    /// <summary>
    /// Has the SpawnManager spawn a prototype, then puts it where the test needs it.
    /// </summary>
    protected static Transform Spawn(string prototype, float x, float z)
    {
        SpawnManager manager = Find<SpawnManager>();
        Transform[] prototypes = (Transform[])Get(manager, "prototypes");
        typeof(SpawnManager).GetMethod("Spawn", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(manager, new object[] { Array.Find(prototypes, p => p.name == prototype) });
        List<Transform> spawned = (List<Transform>)Get(manager, "spawned");
        Transform instance = spawned[spawned.Count - 1];
        instance.position = new Vector3(x, 0f, z);
        return instance;
    }

    protected static object Get(object target, string field)
    {
        return Scenes.Field(target, field).GetValue(target);
    }

    protected static Player Runner
    {
        get { return Find<Player>(); }
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Array.Find(FindAll<T>(), c => c.name == name);
    }

    protected static T Find<T>() where T : Component
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    protected static T[] FindAll<T>() where T : Component
    {
        return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
    }
}
