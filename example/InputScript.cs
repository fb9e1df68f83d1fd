using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Rewired;
using UnityEngine;

/// <summary>
/// A player's input, one event a line: "&lt;seconds&gt; key &lt;KeyCode&gt; down|up",
/// "&lt;seconds&gt; axis &lt;name&gt; &lt;value&gt;", "&lt;seconds&gt; button &lt;action&gt; down|up"
/// (names may hold spaces, e.g. "Throttle up"),
/// "&lt;seconds&gt; click &lt;GameObject&gt; &lt;method&gt;" and "&lt;seconds&gt; end" for the run
/// length. '#' starts a comment.
/// </summary>
public class InputScript
{
    readonly List<(float time, string[] words)> events = new List<(float, string[])>();
    int next;

    public float Length = 10f;

    public static InputScript Load(string path)
    {
        InputScript script = new InputScript();
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float time = float.Parse(words[0], CultureInfo.InvariantCulture);
            if (words[1] == "end") script.Length = time;
            else script.events.Add((time, words));
        }
        script.events.Sort((a, b) => a.time.CompareTo(b.time));
        return script;
    }

    /// <summary>Applies every event that is due by the given time.</summary>
    public void Apply(float now)
    {
        while (next < events.Count && events[next].time <= now + 1e-4f)
        {
            Run(events[next].words);
            next++;
        }
    }

    /// <summary>An axis or action name, which may hold spaces: the words between the kind and the value.</summary>
    static string Name(string[] words)
    {
        return string.Join(" ", words, 2, words.Length - 3);
    }

    static void Run(string[] words)
    {
        switch (words[1])
        {
            case "key":
                EngineHost.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[2]), words[3] == "down");
                break;
            case "axis":
                float value = float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture);
                EngineHost.SetAxis(Name(words), value);
                ReInput.players.GetPlayer(0).SetAxis(Name(words), value);
                break;
            case "button":
                ReInput.players.GetPlayer(0).SetButton(Name(words), words[words.Length - 1] == "down");
                break;
            case "click":
                GameObject target = GameObject.Find(words[2]);
                if (target == null) Console.WriteLine("click: no active object " + words[2]);
                else target.SendMessage(words[3]);
                break;
            default:
                throw new FormatException("unknown input event: " + string.Join(" ", words));
        }
    }
}
