using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text print of what the screen shows: a line for each change that a player would see, and a
/// telemetry line each second.
/// </summary>
public class Screenshot
{
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    int lastSecond = -1;

    void Show(string what, string value)
    {
        if (shown.TryGetValue(what, out string before) && before == value) return;
        shown[what] = value;
        if (value != null) Console.WriteLine(string.Format("{0:0.00}s: {1} {2}", Time.realtimeSinceStartup, what, value));
    }

    public void Print()
    {
        Show("scene", EngineHost.ActiveScene);
        GameObject level = GameObject.Find(Master.SelectedLevelName + "(Clone)");
        Show("level", level != null ? level.name + " instantiated" : null);
        int second = (int)(Time.realtimeSinceStartup + 1e-4f);
        if (second != lastSecond)
        {
            lastSecond = second;
            Console.WriteLine(string.Format("{0:0.00}s: frame {1}", Time.realtimeSinceStartup, Time.frameCount));
        }
    }
}
