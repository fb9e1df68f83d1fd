/*
 * Each test loads a tutorial level, makes one step type its current step through Current or
 * AccomplishedBy, steps the engine in 0.02-second frames through Play, and checks the step's
 * Accomplished flag, the current step index and the GUI or save state the step changes. Because
 * Play.Steps replaces the level's list and calls SetStep(0), every call to Current starts again
 * from index 0, so one test can check several steps in a row on the same loaded level. Most checks
 * follow the same order: the step stays open for a few frames, the test changes the aircraft,
 * input or level, and a tenth of a second later the step is done.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the steps that the tutorials use, each run as the level runs its steps: made the
/// current step of a loaded tutorial, updated every physics step, then the next one or the end.
/// </summary>
public class TutorialStepTests
{
    /// <summary>The step under test as the level's current step, with a message step after it.</summary>
    static T Current<T>(Level level, T step) where T : LevelStep
    {
        // Play.Steps appends a message step that waits, so the step under test is index 0 and,
        // once done, the level stops at index 1 rather than ending.
        Play.Steps(level, step);
        return step;
    }

    /// <summary>The step, made current, waits until the player's act and is accomplished by it.</summary>
    static void AccomplishedBy(Level level, LevelStep step, System.Action act)
    {
        Current(level, step);
        // Five frames with no act first show that the step does not end by itself as soon as it is
        // current.
        Play.Seconds(0.1f);
        Assert.False(step.Accomplished);
        act();
        Play.Seconds(0.1f);
        Assert.True(step.Accomplished);
    }

    static GUIIndicator Indicator(Level level)
    {
        // Passing true also searches inactive children, so the indicator is found even when its
        // object is off; the tests read its enabled flag.
        return level.Gui.GetComponentInChildren<GUIIndicator>(true);
    }

    [Fact]
    public void ThrottleAndFlapStepsWaitForTheirThreshold()
    {
        Level level = Play.Level("Mission05");
        Aircraft aircraft = level.ActiveAircraft;

        // The throttle is set before the step starts, so its first ten frames see 0.9 and must not
        // count it; only 1 ends it.
        aircraft.SetPotenza(0.9f);
        LevelStep step = Current(level, new LevelStep_ThrottleMax());
        Play.Seconds(0.2f);
        Assert.False(step.Accomplished);
        aircraft.SetPotenza(1f);
        Play.Seconds(0.1f);
        Assert.True(step.Accomplished);
        // Index 1 is the appended message step, which shows that the level moved on after the
        // throttle step ended.
        Assert.Equal(1, level.CurrentStepIndex);

        step = Current(level, new LevelStep_ThrottleLow());
        // The throttle slider is forced on as soon as the step is current, and the force is
        // dropped once the step is done.
        Assert.True(level.Gui.GetComponentInChildren<GUIThrottleSlider>(true).ForceShow);
        // 0.5 keeps the low step open while 0.4 ends it, so its threshold lies between the two.
        aircraft.SetPotenza(0.5f);
        Play.Seconds(0.2f);
        Assert.False(step.Accomplished);
        aircraft.SetPotenza(0.4f);
        Play.Seconds(0.1f);
        Assert.True(step.Accomplished);
        Assert.False(level.Gui.GetComponentInChildren<GUIThrottleSlider>(true).ForceShow);

        step = Current(level, new LevelStep_FlapsDown());
        // 30 degrees of flap leaves the step open and 40 ends it.
        aircraft.SetFlaps(30f);
        Play.Seconds(0.2f);
        Assert.False(step.Accomplished);
        aircraft.SetFlaps(40f);
        Play.Seconds(0.1f);
        Assert.True(step.Accomplished);
    }

    [Fact]
    public void GearStepsHideTheIndicatorWhileMovingAndEndOnceTheGearIsThere()
    {
        Level level = Play.Level("Mission05");
        Aircraft aircraft = level.ActiveAircraft;
        GUITextureGear gearPanel = level.Gui.GetComponentInChildren<GUITextureGear>(true);

        LevelStep down = Current(level, new LevelStep_GearDown());
        Assert.True(Indicator(level).enabled);
        Assert.True(gearPanel.ForceShow);
        aircraft.SetLandingGearDown();
        Play.Seconds(0.1f);
        Assert.Equal(eGearState.TODOWN, aircraft.LandingGearState);
        Assert.False(Indicator(level).enabled);
        Assert.False(down.Accomplished);
        Assert.True(Play.Until(() => down.Accomplished, 6f));
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
        Assert.False(gearPanel.ForceShow);

        // The gear is down from the step before, so raising it runs the same moving-then-there
        // order the other way.
        LevelStep up = Current(level, new LevelStep_GearUp());
        aircraft.SetLandingGearUp();
        Play.Seconds(0.1f);
        Assert.False(up.Accomplished);
        Assert.True(Play.Until(() => up.Accomplished, 6f));
        Assert.Equal(eGearState.UP, aircraft.LandingGearState);
    }

    [Fact]
    public void MessageStepsEndWhenTheirMessageHasShownAndClosed()
    {
        Level level = Play.Level("Mission05");
        GUIMessage message = level.Gui.GetComponent<GUIManager>().GUIMessage;
        foreach (LevelStep step in new LevelStep[] { new LevelStep_Message(), new LevelStep_ShowSpeed(), new LevelStep_ShowAltitude(), new LevelStep_SpeedDown() })
        {
            step.Message = "msg";
            step.MessageDuration = 2f;
            // With a 1-second delay and a 2-second duration the message is up from about 1 s to
            // about 3 s.
            step.MessageDelay = 1f;
            Current(level, step);
            // At 2.5 s the message is still on screen, so the step must not be done yet; the one
            // second that Until allows covers its close at about 3 s.
            Play.Seconds(2.5f);
            Assert.True(message.gameObject.activeSelf);
            Assert.False(step.Accomplished);
            Assert.True(Play.Until(() => step.Accomplished, 1f), step.GetType().Name);
        }
    }

    [Fact]
    public void FollowRadarWaitsForTheHeadingToTheTarget()
    {
        Level level = Play.Level("Mission05");
        Aircraft aircraft = level.ActiveAircraft;
        GameObject target = level.RadarCurrentWaypoint.gameObject;
        LevelStep step = Current(level, new LevelStep_FollowRadar { TargetName = level.RadarCurrentWaypoint.Name, Message = "msg", MessageDuration = 1f });
        Vector3 toTarget = target.transform.position - aircraft.transform.position;
        // Atan2 of x over z gives the yaw measured from +z towards +x, as eulerAngles.y uses; a
        // target straight along +x gives 90 degrees.
        float bearing = Mathf.Atan2(toTarget.x, toTarget.z) * Mathf.Rad2Deg;

        // A heading 40 degrees off leaves the step open for two seconds, while 5 degrees off ends
        // it within five frames.
        aircraft.transform.eulerAngles = new Vector3(0f, bearing + 40f, 0f);
        Play.Seconds(2f);
        Assert.False(step.Accomplished);
        aircraft.transform.eulerAngles = new Vector3(0f, bearing + 5f, 0f);
        Play.Seconds(0.1f);
        Assert.True(step.Accomplished);
    }

    [Fact]
    public void ViewMapCombatAndWeaponStepsFollowThePlayersChoices()
    {
        Level level = Play.Level("Mission02");
        AccomplishedBy(level, new LevelStep_SwitchView(), () => InputManager.ActiveInputManager.SetViewChanged());

        AccomplishedBy(level, new LevelStep_ShowMap(true), () => InputManager.ActiveInputManager.ShowMap());
        AccomplishedBy(level, new LevelStep_ShowMap(false), () => InputManager.ActiveInputManager.HideMap());

        AccomplishedBy(level, new LevelStep_SwitchCombact(), () => level.CombactMode = true);

        // The step is current while the machine gun is selected; one ChangeWeapon call reaches the
        // AGM-45, which ends it.
        LevelStep weapon = Current(level, new LevelStep_SelectWeapon("G45"));
        Play.Seconds(0.1f);
        Assert.Equal("MachineGun", level.ActiveAircraftWeaponName);
        Assert.False(weapon.Accomplished);
        level.ChangeWeapon();
        Play.Seconds(0.1f);
        Assert.Equal("AGM-45", level.ActiveAircraftWeapon.WeaponName);
        Assert.True(weapon.Accomplished);
    }

    [Fact]
    public void FlyToEndsNearTheTargetAndFailsAboveTheAltitudeLimit()
    {
        Level level = Play.Level("Mission05");
        Aircraft aircraft = level.ActiveAircraft;
        // The null check skips entries of the list that are null.
        GameObject airport = RNavigator.ActiveNavigator.InstantiatedElements.Find(e => e != null && e.name == "KJFK");
        // KJFK is then 10000 units away horizontally and 1000 vertically, about 10050 in all, well
        // inside the 18000 distance.
        AccomplishedBy(level, new LevelStep_FlyTo { TargetName = "KJFK", Distance = 18000f },
            () => aircraft.transform.position = airport.transform.position + new Vector3(0f, 1000f, -10000f));

        // A distance of 1000 cannot be reached from about 10000 away, so only the altitude limit
        // can end this step.
        LevelStep limited = Current(level, new LevelStep_FlyTo { TargetName = "KJFK", Distance = 1000f, AltLimit = 500f });
        Play.Seconds(2.5f);
        // At 300, under the 500 limit, the game keeps playing; at 1200 it ends within 4 seconds
        // with msg_radarfailed as the cause, and the step is never marked done.
        aircraft.transform.position = new Vector3(aircraft.transform.position.x, 300f, aircraft.transform.position.z);
        Play.Seconds(2.5f);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        aircraft.transform.position = new Vector3(aircraft.transform.position.x, 1200f, aircraft.transform.position.z);
        Assert.True(Play.Until(() => Master.GameState == eGameState.END, 4f));
        Assert.False(limited.Accomplished);
        Assert.Equal("msg_radarfailed", level.DestroyedBy);
        Assert.True(level.Gui.GetComponent<GUIManager>().Gameover.activeSelf);
    }

    [Fact]
    public void DestroyTargetEndsWhenItsElementIsGoneEvenWhenNotCurrent()
    {
        Level level = Play.Level("Mission02");
        LevelStep_DestroyTarget waiting = new LevelStep_DestroyTarget { TargetName = "OIL1" };
        level.Steps.Clear();
        // The message step lasts 100 seconds, so it stays current for the whole test and the
        // DestroyTarget step is never current.
        level.Steps.Add(new LevelStep_Message { TargetName = "LIPX", Message = "msg", MessageDuration = 100f });
        level.Steps.Add(waiting);
        level.SetStep(0);
        level.SetRadarTargetByID("OIL1");
        Play.Seconds(0.1f);
        Assert.False(waiting.Accomplished);

        // Removing OIL1 from the navigator's elements ends the waiting step although the current
        // index stays 0, and the radar is back on the current step's LIPX.
        RNavigator.ActiveNavigator.Elements.RemoveAll(e => e.Id == "OIL1");
        Play.Seconds(0.1f);
        Assert.True(waiting.Accomplished);
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.Equal("LIPX", level.RadarCurrentWaypoint.Name);
    }

    [Fact]
    public void LandingStepsNeedTheirAirportOrTheDeck()
    {
        // Tutorial 2's own updates count no landings, so the count below is the steps' alone.
        Level level = Play.Level("Mission02");
        Aircraft aircraft = level.ActiveAircraft;
        // The states are set here as the flight model sets them on the ground; it is held still.
        aircraft.enabled = false;
        LevelStep airbase = Current(level, new LevelStep_LandingAirbase { TargetName = "KJFK" });
        // Reloading is turned off while the landing step is current.
        Assert.False(level.AllowReload);
        // A base landing at KLGA leaves the step open; only KJFK, its target, ends it and records
        // one landing in LANDAIRBASE.
        aircraft.Stato = eAereoState.ATTERRATOBASE;
        aircraft.AtterratoIn = "KLGA";
        Play.Seconds(0.1f);
        Assert.False(airbase.Accomplished);
        aircraft.AtterratoIn = "KJFK";
        Play.Seconds(0.1f);
        Assert.True(airbase.Accomplished);
        Assert.Equal(1, PlayerPrefs.GetInt("LANDAIRBASE"));

        LevelStep carrier = Current(level, new LevelStep_LandingCarrier());
        // INPONTE does not end the carrier step; APPONTATO does, and LANDCARRIER records it.
        aircraft.Stato = eAereoState.INPONTE;
        Play.Seconds(0.1f);
        Assert.False(carrier.Accomplished);
        aircraft.Stato = eAereoState.APPONTATO;
        Play.Seconds(0.1f);
        Assert.True(carrier.Accomplished);
        Assert.Equal(1, PlayerPrefs.GetInt("LANDCARRIER"));
    }

    [Fact]
    public void CarrierStepsSetUpTheCatapultAndEndAwayFromTheShip()
    {
        // Mission01 starts the jet in LANCIOPRONTO, ready on the catapult.
        Level level = Play.Level("Mission01");
        Aircraft aircraft = level.ActiveAircraft;
        Assert.Equal(eAereoState.LANCIOPRONTO, aircraft.Stato);
        GUIMessage message = level.Gui.GetComponent<GUIManager>().GUIMessage;

        LevelStep_Launch launch = Current(level, new LevelStep_Launch { Distance = 500f });
        Assert.True(Indicator(level).enabled);
        aircraft.SetLancio();
        Assert.True(Play.Until(() => aircraft.Stato == eAereoState.INVOLO, 10f));
        // The GUIMessage text is private, so it is read through reflection.
        Assert.Equal("msg_tutorial1ca", typeof(GUIMessage).GetField("messageText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(message));
        Assert.False(launch.Accomplished);
        // The launch step stays open after takeoff until the jet is more than its 500-unit
        // distance from the carrier, checked after up to 20 seconds.
        Assert.True(Play.Until(() => launch.Accomplished, 20f));
        Assert.True((aircraft.transform.position - level.ActiveCarrier.transform.position).magnitude > 500f);
    }
}
