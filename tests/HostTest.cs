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
    /// From a first launch to a running round at full speed.
    /// </summary>
    protected string StartRound()
    {
        return Run("wait 6", "click Play", "click Continue", "click Play", "wait 1");
    }

    protected static T Find<T>() where T : Component
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    protected static T[] FindAll<T>() where T : Component
    {
        return (T[])Object.FindObjectsOfType(typeof(T));
    }
}
