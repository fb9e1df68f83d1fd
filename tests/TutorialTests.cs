/*
 * Plays each tutorial from its start by replaying a recorded input script, one script sample and
 * one 0.02-second engine step per frame, for as many frames as the script lasts. While playing,
 * PlayScript checks that the current step index only stays or rises by one per frame. Afterwards,
 * AssertWon checks the end of a won tutorial: game over, last step current, every step
 * accomplished, the end panel with its next button and debriefing text, and the completion flag
 * saved. The crash test checks the same panel with the next button hidden and no flag.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each tutorial played through scene level1's Manager with its input script from example/Scripts,
/// as a player plays it: every step in order up to the win, or a crash up to the game over.
/// </summary>
public class TutorialTests
{
    static Level PlayScript(string levelName, string script)
    {
        Host.StartLevel(levelName);
        InputScript input = InputScript.Load(Path.Combine(AppContext.BaseDirectory, "Scripts", script + ".txt"));
        Level level = Level.ActiveLevel;
        int lastStep = -1;
        // The frame count is the script length over the frame time; a 60-second script runs 3000
        // frames.
        for (int frame = 0; frame < (int)Math.Round(input.Length / Play.Frame); frame++)
        {
            input.Apply(Time.realtimeSinceStartup);
            EngineHost.Step(Play.Frame);
            // The steps come one at a time, in the order the level added them.
            Assert.InRange(level.CurrentStepIndex, lastStep, lastStep + 1);
            // A skip of two steps or a step back in one frame fails the range check above.
            lastStep = level.CurrentStepIndex;
        }
        return level;
    }

    static void AssertWon(Level level, string debriefing, string missionCompleted)
    {
        Assert.Equal(eGameState.END, Master.GameState);
        // The final step is the last index in the level's list, so the index must equal Count
        // minus one.
        Assert.Equal(level.Steps.Count - 1, level.CurrentStepIndex);
        Assert.All(level.Steps, step => Assert.True(step.Accomplished));
        MigEndMission end = level.Gui.GetComponent<GUIManager>().Gameover.GetComponent<MigEndMission>();
        Assert.True(end.gameObject.activeSelf);
        Assert.True(end.BtnNext.activeSelf);
        Assert.Equal(debriefing, end.LblDebriefingMessageText.text);
        Assert.Equal(1, PlayerPrefs.GetInt(missionCompleted));
    }

    [Fact]
    public void Tutorial01LaunchesFromTheCarrierAndReachesKVPS()
    {
        Level level = PlayScript("Mission01", "mission01");
        AssertWon(level, "msg_tutorial1OK", "MissionCompleted01");
        Assert.Equal(eAereoState.INVOLO, level.ActiveAircraft.Stato);
    }

    [Fact]
    public void Tutorial01CrashEndsInTheGameOverSummary()
    {
        Level level = PlayScript("Mission01", "mission01-crash");
        Assert.Equal(eAereoState.ESPLOSO, level.ActiveAircraft.Stato);
        Assert.Equal(eGameState.END, Master.GameState);
        MigEndMission end = level.Gui.GetComponent<GUIManager>().Gameover.GetComponent<MigEndMission>();
        Assert.True(end.gameObject.activeSelf);
        // After a crash the next button is hidden and MissionCompleted01 stays 0.
        Assert.False(end.BtnNext.activeSelf);
        Assert.Equal("msg_tutorial1KO", end.LblDebriefingMessageText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("MissionCompleted01"));
    }

    [Fact]
    public void Tutorial02OpensTheMapAndDestroysTheOilDepot()
    {
        Level level = PlayScript("Mission02", "mission02");
        AssertWon(level, "msg_tutorial2OK", "MissionCompleted02");
        // Destroying the depot removes OIL1 from the navigator's elements.
        Assert.DoesNotContain(RNavigator.ActiveNavigator.Elements, e => e.Id == "OIL1");
    }

    [Fact]
    public void Tutorial03LandsAtKJFK()
    {
        Level level = PlayScript("Mission03", "mission03");
        AssertWon(level, "msg_tutorial3OK", "MissionCompleted03");
        Assert.Equal(eAereoState.ATTERRATOBASE, level.ActiveAircraft.Stato);
        Assert.Equal("KJFK", level.ActiveAircraft.AtterratoIn);
        Assert.Equal(1, PlayerPrefs.GetInt("LANDAIRBASE"));
    }

    [Fact]
    public void Tutorial04LandsOnTheCarrier()
    {
        Level level = PlayScript("Mission04", "mission04");
        AssertWon(level, "msg_tutorial4OK", "MissionCompleted04");
        Assert.Equal(eAereoState.APPONTATO, level.ActiveAircraft.Stato);
    }

    [Fact]
    public void Tutorial05LandsAtKJFKWithFlaps()
    {
        Level level = PlayScript("Mission05", "mission05");
        AssertWon(level, "msg_tutorial5OK", "MissionCompleted05");
        // The tutorial ends with flaps at 40, the setting that ends the flaps-down step.
        Assert.Equal(40f, level.ActiveAircraft.Flaps);
        Assert.Equal("KJFK", level.ActiveAircraft.AtterratoIn);
    }
}
