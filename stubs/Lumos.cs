// Stand-in for the Lumos analytics client (not available here): events are queued, and sending
// logs the queue and empties it; no analytics server is reached.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Lumos
{
    public static readonly Lumos instance = new Lumos();

    private static readonly List<string> queue = new List<string>();

    public static void Event(string name, float value, bool repeatable)
    {
        queue.Add(name + "=" + value.ToString("F2", CultureInfo.InvariantCulture));
    }

    public void SendQueued()
    {
        Debug.Log("Lumos: sent " + string.Join(", ", queue));
        queue.Clear();
    }
}
