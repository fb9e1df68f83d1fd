/*
 * Plays a level or the menu frame by frame and prints what the screen shows after each frame. Main
 * loads the optional input script, starts the level through Host, and prints the first screen. For
 * each fixed 0.02 s frame it applies the script at the current time, steps the engine, then prints
 * again. It returns 2 when no level is given and 0 after the last frame.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The program's start: plays a level (or the menu) in the engine stand-in and prints what the
/// player would see. Usage: Example &lt;Mission01…Mission05|menu&gt; [input script].
/// </summary>
public static class Program
{
    const float FrameSeconds = 0.02f;

    public static int Main(string[] args)
    {
        // Invariant culture makes every formatted number use a decimal point whatever the
        // machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length < 1)
        {
            Console.WriteLine("usage: Example <Mission01..Mission05|menu> [script]");
            return 2;
        }
        InputScript script = args.Length > 1 ? InputScript.Load(ResolveScript(args[1])) : new InputScript();
        Host.StartLevel(args[0]);
        Screenshot screen = new Screenshot();
        screen.Print();
        // A script length of 3 gives 3 / 0.02 = 150 frames; rounding keeps float error such as
        // 149.9999 from dropping a frame.
        int frames = (int)Math.Round(script.Length / FrameSeconds);
        for (int frame = 0; frame < frames; frame++)
        {
            // The script acts before the step, so input due at this time shapes this frame.
            script.Apply(Time.realtimeSinceStartup);
            EngineHost.Step(FrameSeconds);
            screen.Print();
        }
        Console.WriteLine(string.Format("{0:0.00}s: {1} frames ran", Time.realtimeSinceStartup, frames));
        return 0;
    }

    static string ResolveScript(string path)
    {
        // Lookup order: the path as given, then under Scripts beside the executable, then the same
        // with ".txt"; the last is returned without a check.
        if (File.Exists(path)) return path;
        string bundled = Path.Combine(AppContext.BaseDirectory, "Scripts", path);
        return File.Exists(bundled) ? bundled : Path.Combine(AppContext.BaseDirectory, "Scripts", path + ".txt");
    }
}
