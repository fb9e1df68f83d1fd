/*
 * xUnit tests that start tutorial levels, set the player's jet to a chosen model, state or place,
 * drive it through Rewired player 0's buttons and stick axis, and check its state, parts, sounds
 * and the level's end after stretches of play. Fly swaps in another model that carries the old
 * jet's state, and Approach places Mission05's jet on a glide toward the runway. Input set by Hold
 * or Stick stays until it is set again, so the tests release the buttons or centre the stick
 * themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AircraftTests
{
    /// <summary>
    /// A tutorial with the given model in the F18's place, loaded from the path and set up the way
    /// Level.Awake sets up Master.Aircraft's, past the intro.
    /// </summary>
    internal static Aircraft Fly(string model, string levelName = "Mission02")
    {
        Host.StartLevel(levelName);
        Level level = Level.ActiveLevel;
        Aircraft f18 = level.ActiveAircraft;
        // The old jet is switched off first because Object.Destroy only takes effect after the
        // current frame's updates; its transform is still read below for the new jet's pose.
        f18.gameObject.SetActive(false);
        Object.Destroy(f18.gameObject);
        // The prefab path repeats the model name, so "F14" loads "Aircrafts/F14/F14", placed at
        // the old jet's position and rotation.
        GameObject aircraft = (GameObject)Object.Instantiate(Resources.Load(string.Format("Aircrafts/{0}/{0}", model)),
            f18.transform.position, f18.transform.rotation);
        Aircraft jet = level.ActiveAircraft = aircraft.GetComponent<Aircraft>();
        // The new jet starts in the old one's Stato, gear state, power (set through SetPotenza)
        // and speed, so it carries on the flight the level set up.
        jet.Stato = f18.Stato;
        jet.LandingGearState = f18.LandingGearState;
        jet.SetPotenza(f18.Potenza);
        jet.Velocita = f18.Velocita;
        // The camera and shadow objects are looked up again by name inside the new model, since
        // the old ones belong to the destroyed jet.
        level.CockpitCamera = Level.FindGO(aircraft, "CockpitCamera");
        level.InnerCockpitCamera = Level.FindGO(aircraft, "InnerCockpitCamera");
        level.Shadow = Level.FindGO(aircraft, "Shadow");
        level.SetView(Master.CameraView);
        level.Reload();
        if (level.ActiveCarrier != null)
            level.SetActiveCarrier(level.ActiveCarrier);
        // Plays until Master.GameState reads PLAYING, for at most 10 seconds, before handing the
        // jet back.
        Play.Until(() => Master.GameState == eGameState.PLAYING, 10f);
        return jet;
    }

    /// <summary>One press of a Rewired action, as the input script gives it.</summary>
    internal static void Press(string action)
    {
        // Down for one Play.Frame step and up for the next, so the action reads as pressed in one
        // frame and released in the following one; each Press also advances play by two frames.
        Hold(action, true);
        EngineHost.Step(Play.Frame);
        Hold(action, false);
        EngineHost.Step(Play.Frame);
    }

    internal static void Hold(string action, bool down)
    {
        Rewired.ReInput.players.GetPlayer(0).SetButton(action, down);
    }

    internal static void Stick(float pitch)
    {
        // Sets player 0's "Cloche axis Y"; the tests pass negative values, down to -1, for a pull.
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Cloche axis Y", pitch);
    }

    [Fact]
    public void EveryModelFliesWithItsOwnFlapBands()
    {
        // Stall speed and drag with the flaps up and fully down.
        var bands = new Dictionary<string, float[]>
        {
            { "A10", new[] { 60f, 6f, 52f, 10f } }, { "A6", new[] { 60f, 6f, 52f, 10f } },
            { "EF", new[] { 80f, 3.2f, 72f, 9f } }, { "F14", new[] { 70f, 3.4f, 60f, 9f } },
            { "F16", new[] { 79f, 2.7f, 70f, 9f } }, { "F18", new[] { 80f, 3.4f, 72f, 9f } },
            { "F22", new[] { 70f, 3.4f, 60f, 9f } }, { "HAR", new[] { 80f, 6.1f, 72f, 13f } },
            { "M29", new[] { 80f, 2.3f, 72f, 9f } }, { "RAFALE", new[] { 80f, 3.2f, 60f, 9f } },
            { "SU47", new[] { 80f, 2.4f, 72f, 9f } }, { "TORNADO", new[] { 70f, 3.4f, 60f, 9f } },
        };
        // Each band is {stall up, drag up, stall down, drag down}; for the F18 that is 80 and 3.4
        // with the flaps up, and 72 and 9 with them fully down.
        foreach (var band in bands)
        {
            Aircraft jet = Fly(band.Key);
            float height = jet.transform.position.y;
            Play.Seconds(5f);
            Assert.Equal("Aircraft_" + band.Key, jet.GetType().Name);
            Assert.True(jet.Stato == eAereoState.INVOLO && jet.Velocita > jet.StallSpeed * 1.4f);
            Assert.InRange(jet.transform.position.y, height - 50f, height + 50f);
            Press("Flaps");
            Assert.True(jet.Flaps == 10f && jet.StallSpeed < band.Value[0]);
            // Three more presses, four in all, reach the fully down band, compared exactly as an
            // array.
            for (int i = 0; i < 3; i++) Press("Flaps");
            Assert.Equal(new[] { band.Value[2], band.Value[3] }, new[] { jet.StallSpeed, jet.CoefficienteAerodinamica });
            // A fifth press brings back the flaps-up values, e.g. 80 and 3.4 again for the F18.
            Press("Flaps");
            Assert.Equal(new[] { band.Value[0], band.Value[1] }, new[] { jet.StallSpeed, jet.CoefficienteAerodinamica });
        }
    }

    [Fact]
    public void F14AndTornadoSweepTheirWings()
    {
        foreach (string model in new[] { "F14", "TORNADO" })
        {
            Aircraft jet = Fly(model);
            // For each model only one of the two casts succeeds; the shadow checks pick the F14's
            // or the TORNADO's material field by which cast is non-null.
            Aircraft_F14 f14 = jet as Aircraft_F14;
            Aircraft_TORNADO tornado = jet as Aircraft_TORNADO;
            Projector shadow = Level.ActiveLevel.Shadow.GetComponent<Projector>();
            jet.AnimWingsDown();
            Assert.True(jet.WingsState == eGearState.TODOWN && jet.StallSpeed == 80f);
            Assert.Same(f14 != null ? f14.Shadow_F14b : tornado.Shadow_Tornado2, shadow.material);
            Play.Seconds(2f);
            Assert.InRange(jet.WingsAngle, -25f, -15f);
            Play.Seconds(3f);
            Assert.True(jet.WingsState == eGearState.DOWN && jet.WingsAngle == -40f && jet.AileronRudder);
            // goWingSx's local y angle comes back wrapped into 0..360, so -40 reads as 320; it is
            // compared to 2 decimals.
            Assert.Equal(320f, jet.goWingSx.transform.localEulerAngles.y, 2);
            // The TORNADO's outer store on the left wing slides in and back with it.
            Transform store = tornado != null ? Level.FindGO(jet.gameObject, "Store6").transform : null;
            // Only the TORNADO has Store6 looked up: swept, its x is above -2.5, up from its rest
            // value of -3.5, and its parent sits behind z -1.
            if (store != null)
                Assert.True(store.localPosition.x > -2.5f && store.parent.localPosition.z < -1f);
            jet.AnimWingsUp();
            Assert.Equal(70f, jet.StallSpeed);
            Assert.Same(f14 != null ? f14.Shadow_F14a : tornado.Shadow_Tornado1, shadow.material);
            Play.Seconds(5f);
            Assert.True(jet.WingsState == eGearState.UP && jet.WingsAngle == 0f && !jet.AileronRudder);
            // The store must be back exactly at its rest position, since Vector3 equality here is
            // exact per component.
            if (store != null)
                Assert.Equal(new Vector3(-3.5f, 0f, -0.5f), store.localPosition);
        }
    }

    [Fact]
    public void HarrierHoversAndFliesOnAgain()
    {
        Aircraft_HAR jet = (Aircraft_HAR)Fly("HAR");
        Press("Vertical");
        Play.Seconds(1f);
        Assert.True(jet.Vertical && jet.VerticalEngine1.localEulerAngles.x > 20f && jet.VerticalEngine1.localEulerAngles.x < 40f);
        // With one throttle step down, ten seconds later VerticalEngine1 is at 90 degrees and the
        // jet is slower than 20, yet neither stalled nor out of INVOLO.
        Press("Throttle down");
        Play.Seconds(10f);
        // The lift jets hold it up, slow, where the wings no longer would.
        Assert.Equal(90f, jet.VerticalEngine1.localEulerAngles.x, 1);
        Assert.True(jet.Velocita < 20f && !jet.Stallo && jet.Stato == eAereoState.INVOLO);
        float height = jet.transform.position.y;
        Play.Seconds(2f);
        Assert.InRange(jet.transform.position.y, height - 20f, height + 20f);

        // A second Vertical press turns the mode off; after three throttle steps up the engine
        // must be back at 0, compared through DeltaAngle because a tiny negative angle reads as,
        // e.g., 359.95, which DeltaAngle turns into -0.05.
        Press("Vertical");
        for (int i = 0; i < 3; i++) Press("Throttle up");
        Play.Seconds(4f);
        Assert.True(!jet.Vertical && Mathf.Abs(Mathf.DeltaAngle(0f, jet.VerticalEngine1.localEulerAngles.x)) < 0.1f);
        Play.Seconds(20f);
        Assert.True(jet.Velocita > jet.StallSpeed);
    }

    [Fact]
    public void HarrierSetsDownOnTheCarrierDeck()
    {
        Aircraft jet = Fly("HAR", "Mission01");
        // Off the catapult into a hover 20 m over the deck, at the ship's speed.
        jet.transform.parent = null;
        jet.GetComponent<Rigidbody>().isKinematic = false;
        jet.Stato = eAereoState.INVOLO;
        // Placed at (0, 40, 20) in the carrier's own axes and given the carrier's velocity, so it
        // starts still relative to the ship.
        jet.SetPosition(jet.goCarrier.transform.TransformPoint(new Vector3(0f, 40f, 20f)));
        jet.GetComponent<Rigidbody>().velocity = jet.goCarrier.GetComponent<Rigidbody>().velocity;
        jet.SetVertical(true);
        jet.SetPotenza(0.55f);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.INPONTE, 15f));
        // On its wheels, braked until it moves with the ship, without lifting off again.
        Assert.True(Play.Until(() => jet.Stato != eAereoState.INPONTE, 10f));
        Assert.True(jet.Stato == eAereoState.APPONTATO && jet.transform.parent == jet.goCarrierShip.transform);
    }

    [Fact]
    public void ThrottleGlowsBurnsFuelAndFlamesOut()
    {
        Aircraft jet = Play.Level("Mission02").ActiveAircraft;
        Material glow = jet.goEngines[0].GetComponent<Renderer>().material;
        Press("Throttle up");
        Press("Throttle up");
        Assert.True(jet.goBurnDx.activeSelf && jet.goBurnSx.activeSelf);
        Assert.Equal(1f, glow.GetColor("_TintColor").a, 3);
        Assert.Equal(1.65f, jet.goAudioTurbina.GetComponent<AudioSource>().pitch, 3);
        // One second of play burns FuelBurnFactor, checked after rounding to whole units
        // (precision 0).
        float fuel = jet.FuelLeft - jet.FuelBurnFactor;
        Play.Seconds(1f);
        Assert.Equal(fuel, jet.FuelLeft, 0);
        for (int i = 0; i < 3; i++) Press("Throttle down");
        Assert.False(jet.goBurnDx.activeSelf);
        Assert.Equal(0.7f, glow.GetColor("_TintColor").a, 3);

        // With 1 unit of fuel left, half a second empties the tank, drops Potenza to 0 and puts
        // out the glow; further throttle input then leaves Potenza at 0 and the turbine sound
        // stopped.
        jet.FuelLeft = 1f;
        Play.Seconds(0.5f);
        Assert.True(jet.FuelLeft == 0f && jet.Potenza == 0f && glow.GetColor("_TintColor").a == 0f);
        Press("Throttle up");
        Assert.True(jet.Potenza == 0f && !jet.goAudioTurbina.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GearFlapsAirbrakeStallAndWingTrails()
    {
        Aircraft jet = Play.Level("Mission02").ActiveAircraft;
        WheelCollider wheel = jet.goWheelLeft.GetComponent<WheelCollider>();
        Renderer leg = jet.goLandingMeshesOn[1].GetComponent<Renderer>();
        Press("Gear");
        Assert.True(jet.LandingGearState == eGearState.TODOWN && wheel.radius > 0f && leg.enabled);
        Play.Seconds(4.5f);
        Assert.Equal(eGearState.TODOWN, jet.LandingGearState);
        Assert.True(Play.Until(() => jet.LandingGearState == eGearState.DOWN, 1f));
        Press("Gear");
        Play.Seconds(5.5f);
        // Raised, the wheel radius is 0, at which WheelCollider.Probe reports no ground, and the
        // leg is no longer drawn.
        Assert.True(jet.LandingGearState == eGearState.UP && wheel.radius == 0f && !leg.enabled);

        float speed = jet.Velocita;
        // With the airbrake held for three seconds, the spoiler's x angle reads 300..330, that is
        // -60..-30 wrapped, and the speed has dropped by more than 30.
        Hold("Airbrake", true);
        Play.Seconds(3f);
        Assert.InRange(jet.goSpoilersx[0].transform.localEulerAngles.x, 300f, 330f);
        Assert.True(jet.Velocita < speed - 30f);
        // Slow, idle and nose up: the stall alarm sounds until the speed is back.
        for (int i = 0; i < 8; i++) Press("Throttle down");
        Stick(-0.3f);
        Assert.True(Play.Until(() => jet.Stallo, 30f) && jet.goAudioAlarm.GetComponent<AudioSource>().isPlaying);
        Hold("Airbrake", false);
        Stick(0f);
        for (int i = 0; i < 10; i++) Press("Throttle up");
        Assert.True(Play.Until(() => !jet.Stallo, 30f) && !jet.goAudioAlarm.GetComponent<AudioSource>().isPlaying);

        // A hard pull at speed leaves trails from the wing tips.
        Assert.True(Play.Until(() => jet.Velocita > 150f, 60f));
        TrailRenderer trail = jet.goWingDxTrailRenderer.GetComponent<TrailRenderer>();
        Assert.False(trail.enabled);
        Stick(-1f);
        Assert.True(Play.Until(() => trail.enabled, 2f));
        Stick(0f);
    }

    /// <summary>Tutorial 5's jet on a glide over KJFK's runway, flaps down, the given distance
    /// before its middle and height above it.</summary>
    internal static Aircraft Approach(float before, float height, float speed)
    {
        Aircraft jet = Play.Level("Mission05").ActiveAircraft;
        // The runway is the BoxCollider named "runway". The jet takes its rotation and starts the
        // given distance back along its forward axis from its centre and the given height above
        // it, e.g. 1800 back and 15 up. It moves at the given speed along that axis, with no power
        // and the flaps at 40.
        Transform runway = System.Array.Find(Object.FindObjectsOfType<BoxCollider>(), c => c.name == "runway").transform;
        jet.transform.rotation = runway.rotation;
        jet.SetPosition(runway.position - runway.forward * before + Vector3.up * height);
        jet.GetComponent<Rigidbody>().velocity = runway.forward * speed;
        jet.SetPotenza(0f);
        jet.SetFlaps(40f);
        return jet;
    }

    [Fact]
    public void CrashesOnTheGroundOrIntoTheSea()
    {
        // Gear up, slow and level onto the runway: a belly landing, and the mission is lost.
        Aircraft jet = Approach(1800f, 15f, 95f);
        Assert.True(Play.Until(() => jet.Stato != eAereoState.INVOLO, 10f));
        Assert.True(jet.Stato == eAereoState.COLLISIONETERRA && jet.goModel.activeSelf);
        Assert.True(Play.Until(() => Master.GameState == eGameState.END, 5f));
        Assert.Equal("Ground", Level.ActiveLevel.DestroyedBy);

        // Into the sea: the wreck sinks through the lowered ocean, with a splash.
        jet = Play.Level("Mission04").ActiveAircraft;
        BoxCollider ocean = GameObject.Find("Ocean").GetComponent<BoxCollider>();
        float surface = ocean.center.y;
        // A 45 degree pitch about x points forward at about (0, -0.71, 0.71), so the jet dives at
        // about 141 down and 141 ahead.
        jet.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
        jet.GetComponent<Rigidbody>().velocity = jet.transform.forward * 200f;
        Assert.True(Play.Until(() => jet.Stato == eAereoState.ESPLOSO, 15f));
        Assert.True(jet.goModelDestroyed.activeSelf && !jet.goModel.activeSelf);
        Assert.True(jet.goSplash.GetComponent<ParticleEmitter>().emit && jet.goSplash.transform.position.y == 0f);
        Assert.Equal(surface - 6f, ocean.center.y);
        Assert.True(Play.Until(() => Master.GameState == eGameState.END, 5f));
        Assert.Equal("Ocean", Level.ActiveLevel.DestroyedBy);

        // An enemy jet that flies into the sea is destroyed too.
        GameObject enemy = new GameObject("M29", typeof(Rigidbody), typeof(DestroyableTarget));
        enemy.GetComponent<Rigidbody>().isKinematic = true;
        GameObject body = WorldPrefabs.Child(enemy, "Body", Vector3.zero, typeof(MeshRenderer), typeof(DestroyableElement), typeof(JetCollisione));
        WorldPrefabs.Box(body, new Vector3(12f, 4f, 17f), Vector3.zero, true);
        enemy.transform.position = new Vector3(500f, 100f, 0f);
        Play.Seconds(0.1f);
        Assert.True(body.GetComponent<MeshRenderer>().enabled);
        // Then it is moved 1 above the top of the lowered ocean collider; 0.1 seconds later its
        // elements list is empty and the body is no longer drawn.
        enemy.transform.position = new Vector3(500f, ocean.bounds.max.y + 1f, 0f);
        Play.Seconds(0.1f);
        Assert.Empty(enemy.GetComponent<DestroyableTarget>().DestroyableElements);
        Assert.False(body.GetComponent<MeshRenderer>().enabled);
    }
}
