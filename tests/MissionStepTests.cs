/*
 * Runs level steps that the tutorials leave unused by putting them into a loaded level through
 * Play.Steps and flying the jet until the level moves on. Success is read as CurrentStepIndex
 * reaching the index after the steps under test, and failure as the game reaching END with a given
 * DestroyedBy message. Targets, hangars, gates and rescue sites are built in the test as plain
 * GameObjects near the jet. The jet is driven with the Approach, Press, Stick and Hold helpers
 * imported statically from AircraftTests.
 */
using UnityEngine;
using Xunit;
using static AircraftTests;

/// <summary>
/// The steps that no tutorial uses, run as the level runs steps: the loaded tutorial's steps are
/// replaced by the ones under test and a message step that waits, so that the level moving on to
/// that one shows the step done.
/// </summary>
public class MissionStepTests
{
    /// <summary>
    /// Loads the named level, replaces its steps with the given ones and returns the level so the
    /// caller can wait on it.
    /// </summary>
    static Level Run(string levelName, params LevelStep[] steps)
    {
        return Play.Steps(Play.Level(levelName), steps);
    }

    /// <summary>
    /// The default index 1 is the waiting message step after a single step under test, so reaching
    /// it means that step was done.
    /// </summary>
    static bool Next(Level level, float seconds, int step = 1)
    {
        return Play.Until(() => level.CurrentStepIndex == step, seconds);
    }

    /// <summary>
    /// Because of the &amp;&amp;, DestroyedBy is compared only if the game ended in time; a
    /// different message also fails.
    /// </summary>
    static bool Lost(Level level, string message, float seconds)
    {
        return Play.Until(() => Master.GameState == eGameState.END, seconds) && level.DestroyedBy == message;
    }

    /// <summary>
    /// The new object stands the given distance straight ahead along the jet's forward and copies
    /// its rotation.
    /// </summary>
    static GameObject Ahead(Aircraft jet, string name, float distance, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.position = jet.transform.position + jet.transform.forward * distance;
        go.transform.rotation = jet.transform.rotation;
        return go;
    }

    /// <summary>Tutorial 5's jet standing on KJFK's runway, gear down, the given distance before
    /// its middle.</summary>
    static Aircraft OnRunway(float before)
    {
        Aircraft jet = Approach(before, 2f, 0f);
        jet.SetLandingGearDown();
        return jet;
    }

    [Fact]
    public void RefuelSpawnsTheTankerLinksTheJetAndRefills()
    {
        Level level = Play.Level("Mission02");
        Aircraft jet = level.ActiveAircraft;
        // The tanker is built disabled and its rotation reset, so the asserts below show that the
        // step itself enables it and turns it to the jet's heading.
        GameObject tanker = Ahead(jet, "Tanker", 2000f, typeof(E767));
        tanker.GetComponent<E767>().enabled = false;
        tanker.transform.rotation = Quaternion.identity;
        LevelStep_Refuel step = new LevelStep_Refuel { TargetGO = tanker, Distance = 3000f };
        Play.Steps(level, step);
        EngineHost.Step(Play.Frame);
        // The step's E767 must sit under the tanker, and the jet's refuelling probe collider must
        // be switched on.
        Assert.True(step.E767.transform.parent == tanker.transform && tanker.GetComponent<E767>().enabled);
        Assert.Equal(jet.transform.eulerAngles.y, tanker.transform.eulerAngles.y, 1);
        Assert.True(jet.RefuelEnabled && jet.goRefuels[0].GetComponent<Collider>().enabled);

        // The probe flown into the boom links the jet to the tanker for 12 s.
        jet.FuelLeft = 500f;
        // Aligned with the tanker, placed 2 units behind its refuelling offset and given 160 a
        // second along the tanker's forward, the jet reaches the boom within 2 s.
        jet.transform.rotation = tanker.transform.rotation;
        jet.SetPosition(tanker.transform.TransformPoint(jet.RefuelOffset + Vector3.back * 2f));
        jet.GetComponent<Rigidbody>().velocity = tanker.transform.forward * 160f;
        Assert.True(Play.Until(() => jet.Stato == eAereoState.REFUELING, 2f) && jet.ControlsDisabled);
        // After 10 s of the 12 s link the step is still open, and the jet is held exactly at the
        // offset in the tanker's space.
        Play.Seconds(10f);
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.Equal(tanker.transform.TransformPoint(jet.RefuelOffset), jet.transform.position);
        // Within 2.5 s more the step ends and the jet is back in normal flight. Its fuel is
        // refilled from 500 to InitialFuel, and refuelling and the control lock are off.
        Assert.True(Next(level, 2.5f) && jet.Stato == eAereoState.INVOLO);
        Assert.Equal(jet.InitialFuel, jet.FuelLeft, 0);
        Assert.False(jet.RefuelEnabled || jet.ControlsDisabled);
    }

    [Fact]
    public void TakeOffRollsRotatesAndClimbsAway()
    {
        Aircraft jet = OnRunway(2000f);
        LevelStep_TakeOff step = new LevelStep_TakeOff { StartPosition = jet.transform.position, StartAngle = jet.transform.eulerAngles.y, Distance = 1500f };
        Level level = Play.Steps(Level.ActiveLevel, step);
        // After ten throttle presses and 5 s, the jet is still on the ground but rolling faster
        // than 5.
        for (int i = 0; i < 10; i++) Press("Throttle up");
        Play.Seconds(5f);
        Assert.True(jet.Stato == eAereoState.ATERRA && jet.Velocita > 5f);
        Assert.True(Play.Until(() => jet.Velocita > jet.StallSpeed, 60f));
        // Once past stall speed, a stick input of -0.5 brings the DECOLLO state, and -0.2 then
        // carries the jet on until the step is done in flight.
        Stick(-0.5f);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.DECOLLO, 40f));
        Stick(-0.2f);
        Assert.True(Next(level, 20f) && step.Accomplished && jet.Stato == eAereoState.INVOLO);
        Stick(0f);
    }

    [Fact]
    public void TakeOffCarrierLaunchesOffThePitchingDeck()
    {
        Level level = Run("Mission01", new LevelStep_TakeOffCarrier { Distance = 1000f });
        Aircraft jet = level.ActiveAircraft;
        Assert.Equal(eAereoState.LANCIOPRONTO, jet.Stato);
        // Held on the catapult, the jet pitches with the deck, to one side and then the other.
        float low = 0f, high = 0f;
        // Over 900 frames of deck motion, DeltaAngle turns an angle such as 359.8 into -0.2, so
        // both pitches are compared as signed values.
        for (int i = 0; i < 900; i++)
        {
            EngineHost.Step(Play.Frame);
            float pitch = Mathf.DeltaAngle(0f, jet.goCarrierShip.transform.eulerAngles.x);
            low = Mathf.Min(low, pitch);
            high = Mathf.Max(high, pitch);
            Assert.Equal(pitch, Mathf.DeltaAngle(0f, jet.transform.eulerAngles.x), 2);
        }
        // The deck must pitch both ways by more than 0.1 degrees but no more than 0.41, with the
        // held jet following it to two decimals.
        Assert.True(low < -0.1f && high > 0.1f && low >= -0.41f && high <= 0.41f);

        for (int i = 0; i < 10; i++) Press("Throttle up");
        // Launch at full throttle gives LANCIO with launch smoke emitting. Within 3 s the jet is
        // flying, free of the ship and above 1.4 times its stall speed.
        Press("Launch");
        Assert.True(jet.Stato == eAereoState.LANCIO && jet.goSmokeLaunch.GetComponent<ParticleEmitter>().emit);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.INVOLO, 3f));
        Assert.True(jet.Velocita > jet.StallSpeed * 1.4f && jet.transform.parent == null);
        Stick(-0.25f);
        Play.Seconds(3f);
        Assert.False(jet.goSmokeLaunch.GetComponent<ParticleEmitter>().emit);
        // The step stays open until the jet is more than its Distance of 1000 from the carrier.
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.True(Next(level, 20f));
        Assert.True((jet.transform.position - level.ActiveCarrier.transform.position).magnitude > 1000f);
        Stick(0f);
    }

    [Fact]
    public void TouchAndGoNeedsTheSpeedKeptUp()
    {
        // Each pass starts a fresh approach, so Level.ActiveLevel is read again inside the loop.
        foreach (bool go in new[] { true, false })
        {
            Aircraft jet = Approach(1800f, 15f, 95f);
            Level level = Play.Steps(Level.ActiveLevel, new LevelStep_TouchAndGo { Distance = 60f });
            Press("Gear");
            Assert.True(Play.Until(() => jet.Stato == eAereoState.ATERRA, 10f));
            if (go)
            {
                for (int i = 0; i < 10; i++) Press("Throttle up");
                Stick(-0.5f);
                Assert.True(Next(level, 30f) && jet.Stato == eAereoState.INVOLO);
                Stick(0f);
            }
            else
            {
                // Braking to a crawl after touching down fails it.
                Hold("Airbrake", true);
                // Braking must end the game with msg_speedfailed within 30 s; the airbrake is
                // released afterwards.
                Assert.True(Lost(level, "msg_speedfailed", 30f));
                Hold("Airbrake", false);
            }
        }
    }

    [Fact]
    public void FlyUnderChecksTheAltitudeAfterSixSeconds()
    {
        Level level = Run("Mission04", new LevelStep_FlyUnder { AltLimit = 300f });
        // Scaling by (1, 0, 1) drops the height, so the jet is put 150 above zero over the same
        // ground point, under the 300 limit.
        level.ActiveAircraft.SetPosition(Vector3.Scale(level.ActiveAircraft.transform.position, new Vector3(1f, 0f, 1f)) + Vector3.up * 150f);
        // The step is still open at 5.5 s and done within the next second, which puts the altitude
        // check at about 6 s.
        Play.Seconds(5.5f);
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.True(Next(level, 1f));
        // Mission02's jet, left where that level places it, must fail the same step with
        // msg_radarfailed within 7 s.
        Assert.True(Lost(Run("Mission02", new LevelStep_FlyUnder { AltLimit = 300f }), "msg_radarfailed", 7f));
    }

    [Fact]
    public void LandingHangarWantsTheTargetHangar()
    {
        // Landing on Hangar2 parks the jet there without finishing the step; only Hangar1 matches
        // the target.
        foreach (string name in new[] { "Hangar2", "Hangar1" })
        {
            Aircraft jet = OnRunway(1000f);
            // A hangar's floor under the jet (moved with the airport as the world is kept about
            // the jet).
            GameObject floor = new GameObject(name);
            floor.tag = "Hangar";
            floor.layer = WorldPrefabs.Ground;
            floor.transform.position = jet.transform.position - Vector3.up * 1.5f;
            floor.transform.parent = System.Array.Find(Object.FindObjectsOfType<BoxCollider>(), c => c.name == "runway").transform.parent;
            WorldPrefabs.Box(floor, new Vector3(60f, 1f, 60f));
            // The target is a separate object that only shares the name Hangar1, so the step must
            // match hangars by name, not by object.
            LevelStep_LandingHangar step = new LevelStep_LandingHangar { TargetGO = new GameObject("Hangar1") };
            Level level = Play.Steps(Level.ActiveLevel, step);
            // Put in ATERRA on the floor, the jet must reach ATTERRATOHANGAR within 5 s with
            // AtterratoIn set to the floor's name; reloading stays off during the step.
            jet.Stato = eAereoState.ATERRA;
            Assert.False(level.AllowReload);
            Assert.True(Play.Until(() => jet.Stato == eAereoState.ATTERRATOHANGAR, 5f) && jet.AtterratoIn == name);
            EngineHost.Step(Play.Frame);
            Assert.Equal(name == "Hangar1", step.Accomplished);
        }
    }

    [Fact]
    public void LandingWaterEndsAfloatAndStopped()
    {
        Level level = Run("Mission04", new LevelStep_LandingWater());
        Aircraft jet = level.ActiveAircraft;
        Assert.False(level.AllowReload);
        // Three units above the water at 45 forward with the throttle off, the jet ditches, then
        // sinks into INMARE. The step is done only at AMMARATO.
        jet.SetPosition(new Vector3(jet.transform.position.x, 3f, jet.transform.position.z));
        jet.GetComponent<Rigidbody>().velocity = jet.transform.forward * 45f;
        jet.SetPotenza(0f);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.AMMARAGGIO, 5f));
        Assert.True(Play.Until(() => jet.Stato == eAereoState.INMARE, 20f));
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.True(Next(level, 20f) && jet.Stato == eAereoState.AMMARATO);
    }

    [Fact]
    public void RecoinssanceRecordsWithinDistanceAndBelowTheLimit()
    {
        Level level = Play.Level("Mission02");
        GUITargetCamera camera = level.Gui.GetComponentInChildren<GUITargetCamera>(true);
        // The site is 3000 ahead and recording needs it within 2000, so for the first 2 s nothing
        // records and the 3 s timer is untouched.
        LevelStep_Recoinssance step = new LevelStep_Recoinssance { TargetGO = Ahead(level.ActiveAircraft, "Site", 3000f), Distance = 2000f, Duration = 3f };
        Play.Steps(level, step);
        Play.Seconds(2f);
        Assert.False(level.Recording || camera.enabled || step.RecoinssanceTimeLeft < 3f);
        // In range (from about 5 s on) it records for 3 s, and the step is done.
        Assert.True(Play.Until(() => level.Recording, 5f));
        Assert.True(camera.enabled && level.Gui.GetComponentInChildren<GUITimeRec>(true).enabled);
        // The 3 s of recording end within 3.5 s, after which both recording and the target camera
        // are off.
        Assert.True(Next(level, 3.5f));
        Assert.False(level.Recording || camera.enabled);
        // Flown above its altitude limit for too long, the radar finds the jet.
        level = Run("Mission02", new LevelStep_Recoinssance { TargetGO = new GameObject("Far"), Distance = 10f, Duration = 3f, AltLimit = 300f });
        // Far sits at the origin with a range of 10, so this case rests on the 300 altitude limit,
        // and the radar must end the game within 5 s.
        Assert.True(Lost(level, "msg_radarfailed", 5f));
    }

    [Fact]
    public void RescueSoldiersBoardOnceTheJetHasWaitedAtTheSite()
    {
        Level level = Play.Level("Mission01");
        Aircraft jet = level.ActiveAircraft;
        // The site's zone (a trigger, not an obstacle) around the jet on the deck, two soldiers
        // beside it.
        GameObject site = new GameObject("Site", typeof(RescueSite));
        site.tag = "Trajectory";
        site.transform.position = jet.transform.position;
        // The zone is a 60 × 20 × 60 trigger around the jet with a 2 s RescueTime; parenting it to
        // the carrier keeps it moving with the deck.
        WorldPrefabs.Box(site, new Vector3(60f, 20f, 60f), Vector3.zero, true);
        site.GetComponent<RescueSite>().RescueTime = 2f;
        for (int i = 0; i < 2; i++)
            WorldPrefabs.Child(site, "Soldier" + i, new Vector3(8f, -2f, 4f * i), typeof(Soldier));
        site.transform.parent = jet.goCarrierShip.transform;
        Play.Steps(level, new LevelStep_Rescue { TargetGO = site });
        // Time in the zone adds up over visits.
        Play.Seconds(1f);
        // The jet spends 1 s in the zone and then 3 s at 200 forward, outside the 30 half-width.
        // Back in, rescue must come within 1.5 s, so the earlier second counts toward the 2 s.
        Vector3 parked = jet.transform.localPosition;
        jet.transform.localPosition = parked + Vector3.forward * 200f;
        Play.Seconds(3f);
        Assert.False(site.GetComponent<RescueSite>().Rescued);
        jet.transform.localPosition = parked;
        Assert.True(Play.Until(() => site.GetComponent<RescueSite>().Rescued, 1.5f));
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.True(Next(level, 5f));
        // Once the step is done, no Soldier is left under the site.
        Assert.Null(site.GetComponentInChildren<Soldier>());
    }

    [Fact]
    public void GatesArePassedInOrderAndInterceptIsDoneInRange()
    {
        Level level = Play.Level("Mission04");
        Aircraft jet = level.ActiveAircraft;
        GameObject[] gates = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The second gate first on the way: flown through out of turn, it does not count.
            gates[i] = Ahead(jet, "Gate" + i, 800f - 400f * i, typeof(Gate));
            gates[i].tag = "Trajectory";
            WorldPrefabs.Box(gates[i], new Vector3(100f, 100f, 5f), Vector3.zero, true);
        }
        Vector3 start = jet.transform.position;
        Play.Steps(level, new LevelStep_Gate { TargetGO = gates[0] }, new LevelStep_Gate { TargetGO = gates[1] });
        Assert.True(Next(level, 5f));
        Play.Seconds(2f);
        Assert.Equal(1, level.CurrentStepIndex);
        // Set back to the start, the jet crosses Gate1 again, now in turn, and must reach step 2
        // within 3 s while still flying.
        jet.SetPosition(start);
        Assert.True(Next(level, 3f, 2) && jet.Stato == eAereoState.INVOLO);

        level = Play.Level("Mission02");
        // The intercept target is 3000 ahead with a 1000 range: the step is still open at 8 s and
        // done within 3 s more.
        Play.Steps(level, new LevelStep_Intercept { TargetGO = Ahead(level.ActiveAircraft, "M29", 3000f), Distance = 1000f });
        Play.Seconds(8f);
        Assert.Equal(0, level.CurrentStepIndex);
        Assert.True(Next(level, 3f));
    }
}
