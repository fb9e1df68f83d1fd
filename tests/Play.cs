using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the engine frame by frame for the tests, as the program does.
/// </summary>
public static class Play
{
    public const float Frame = 0.02f;

    public static void Seconds(float seconds)
    {
        for (int i = 0; i < (int)Math.Round(seconds / Frame); i++)
            EngineHost.Step(Frame);
    }

    /// <summary>Runs until the condition holds; false if it did not within the given time.</summary>
    public static bool Until(Func<bool> condition, float maxSeconds)
    {
        for (int i = 0; i < (int)Math.Round(maxSeconds / Frame); i++)
        {
            if (condition()) return true;
            EngineHost.Step(Frame);
        }
        return condition();
    }

    /// <summary>A tutorial level loaded through the scene's Manager, past its intro.</summary>
    public static Level Level(string levelName)
    {
        Host.StartLevel(levelName);
        Until(() => Master.GameState == eGameState.PLAYING, 10f);
        return global::Level.ActiveLevel;
    }

    /// <summary>The given steps as the level's own, from the first, and after them a message step
    /// that waits, so that the level moving on to it shows them done.</summary>
    public static Level Steps(Level level, params LevelStep[] steps)
    {
        level.Steps = new List<LevelStep>(steps);
        level.Steps.Add(new LevelStep_Message());
        level.SetStep(0);
        return level;
    }
}
