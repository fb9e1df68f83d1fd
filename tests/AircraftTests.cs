using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class AircraftTests
{
    readonly ITestOutputHelper output;

    public AircraftTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    /// <summary>
    /// A tutorial with the given model in the F18's place, loaded from the path and set up the way
    /// Level.Awake sets up Master.Aircraft's, past the intro.
    /// </summary>
    internal static Aircraft Fly(string model, string levelName = "Mission02")
    {
        Host.StartLevel(levelName);
        Level level = Level.ActiveLevel;
        Aircraft f18 = level.ActiveAircraft;
        f18.gameObject.SetActive(false);
        Object.Destroy(f18.gameObject);
        GameObject aircraft = (GameObject)Object.Instantiate(Resources.Load(string.Format("Aircrafts/{0}/{0}", model)),
            f18.transform.position, f18.transform.rotation);
        Aircraft jet = aircraft.GetComponent<Aircraft>();
        level.ActiveAircraft = jet;
        jet.Stato = f18.Stato;
        jet.LandingGearState = f18.LandingGearState;
        jet.SetPotenza(f18.Potenza);
        jet.Velocita = f18.Velocita;
        level.CockpitCamera = Level.FindGO(aircraft, "CockpitCamera");
        level.InnerCockpitCamera = Level.FindGO(aircraft, "InnerCockpitCamera");
        level.Shadow = Level.FindGO(aircraft, "Shadow");
        level.SetView(Master.CameraView);
        level.Reload();
        if (level.ActiveCarrier != null)
            level.SetActiveCarrier(level.ActiveCarrier);
        Play.Until(() => Master.GameState == eGameState.PLAYING, 10f);
        return jet;
    }

    /// <summary>One press of a Rewired action, as the input script gives it.</summary>
    internal static void Press(string action)
    {
        Rewired.ReInput.players.GetPlayer(0).SetButton(action, true);
        EngineHost.Step(Play.Frame);
        Rewired.ReInput.players.GetPlayer(0).SetButton(action, false);
        EngineHost.Step(Play.Frame);
    }

    internal static void Stick(float pitch)
    {
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Cloche axis Y", pitch);
    }

    [Fact]
    public void EveryModelFliesWithItsOwnFlapBands()
    {
        // Stall speed and drag with the flaps up and fully down.
        var bands = new System.Collections.Generic.Dictionary<string, float[]>
        {
            { "A10", new[] { 60f, 6f, 52f, 10f } }, { "A6", new[] { 60f, 6f, 52f, 10f } },
            { "EF", new[] { 80f, 3.2f, 72f, 9f } }, { "F14", new[] { 70f, 3.4f, 60f, 9f } },
            { "F16", new[] { 79f, 2.7f, 70f, 9f } }, { "F18", new[] { 80f, 3.4f, 72f, 9f } },
            { "F22", new[] { 70f, 3.4f, 60f, 9f } }, { "HAR", new[] { 80f, 6.1f, 72f, 13f } },
            { "M29", new[] { 80f, 2.3f, 72f, 9f } }, { "RAFALE", new[] { 80f, 3.2f, 60f, 9f } },
            { "SU47", new[] { 80f, 2.4f, 72f, 9f } }, { "TORNADO", new[] { 70f, 3.4f, 60f, 9f } },
        };
        foreach (var band in bands)
        {
            Aircraft jet = AircraftTests.Fly(band.Key);
            float height = jet.transform.position.y;
            Play.Seconds(5f);
            Assert.Equal("Aircraft_" + band.Key, jet.GetType().Name);
            Assert.Equal(eAereoState.INVOLO, jet.Stato);
            Assert.InRange(jet.transform.position.y, height - 50f, height + 50f);
            Assert.True(jet.Velocita > jet.StallSpeed * 1.4f, band.Key + " keeps its speed");

            AircraftTests.Press("Flaps");
            Assert.Equal(10f, jet.Flaps);
            Assert.True(jet.StallSpeed < band.Value[0], band.Key + " stalls slower with flaps");
            for (int i = 0; i < 3; i++) AircraftTests.Press("Flaps");
            Assert.Equal(new[] { band.Value[2], band.Value[3] }, new[] { jet.StallSpeed, jet.CoefficienteAerodinamica });
            AircraftTests.Press("Flaps");
            Assert.Equal(new[] { band.Value[0], band.Value[1] }, new[] { jet.StallSpeed, jet.CoefficienteAerodinamica });
        }
    }

    [Fact]
    public void F14AndTornadoSweepTheirWings()
    {
        foreach (string model in new[] { "F14", "TORNADO" })
        {
            Aircraft jet = AircraftTests.Fly(model);
            Projector shadow = Level.ActiveLevel.Shadow.GetComponent<Projector>();
            Transform store = Level.FindGO(jet.gameObject, "Store6") != null ? Level.FindGO(jet.gameObject, "Store6").transform : null;
            jet.AnimWingsDown();
            Assert.Equal(eGearState.TODOWN, jet.WingsState);
            Assert.Equal(80f, jet.StallSpeed);
            Assert.Same(jet is Aircraft_F14 ? ((Aircraft_F14)jet).Shadow_F14b : ((Aircraft_TORNADO)jet).Shadow_Tornado2, shadow.material);
            Play.Seconds(2f);
            Assert.InRange(jet.WingsAngle, -25f, -15f);
            Play.Seconds(3f);
            Assert.Equal(eGearState.DOWN, jet.WingsState);
            Assert.Equal(-40f, jet.WingsAngle);
            Assert.Equal(320f, jet.goWingSx.transform.localEulerAngles.y, 2);
            Assert.True(jet.AileronRudder);
            if (store != null)
            {
                // The outer store on the left wing slides in and back with the wing.
                Assert.True(store.localPosition.x > -3.5f + 1f, "store moves in: " + store.localPosition.x);
                Assert.True(store.parent.localPosition.z < -1f, "weapons move back");
            }
            jet.AnimWingsUp();
            Assert.Equal(70f, jet.StallSpeed);
            Assert.Same(jet is Aircraft_F14 ? ((Aircraft_F14)jet).Shadow_F14a : ((Aircraft_TORNADO)jet).Shadow_Tornado1, shadow.material);
            Play.Seconds(5f);
            Assert.Equal(eGearState.UP, jet.WingsState);
            Assert.Equal(0f, jet.WingsAngle);
            Assert.False(jet.AileronRudder);
            if (store != null)
                Assert.Equal(new Vector3(-3.5f, 0f, -0.5f), store.localPosition);
            Assert.Equal(eAereoState.INVOLO, jet.Stato);
        }
    }

    [Fact]
    public void HarrierHoversAndFliesOnAgain()
    {
        Aircraft_HAR jet = (Aircraft_HAR)AircraftTests.Fly("HAR");
        AircraftTests.Press("Vertical");
        Play.Seconds(1f);
        Assert.True(jet.Vertical);
        Assert.InRange(jet.VerticalEngine1.localEulerAngles.x, 20f, 40f);
        AircraftTests.Press("Throttle down");
        Play.Seconds(10f);
        // The lift jets hold it up while the wings no longer do: slow, not stalled.
        Assert.Equal(90f, jet.VerticalEngine1.localEulerAngles.x, 1);
        Assert.True(jet.Velocita < 20f, "hovering at " + jet.Velocita);
        Assert.False(jet.Stallo);
        Assert.Equal(eAereoState.INVOLO, jet.Stato);
        float height = jet.transform.position.y;
        Play.Seconds(2f);
        Assert.InRange(jet.transform.position.y, height - 20f, height + 20f);

        AircraftTests.Press("Vertical");
        for (int i = 0; i < 3; i++) AircraftTests.Press("Throttle up");
        Play.Seconds(4f);
        Assert.False(jet.Vertical);
        Assert.Equal(0f, jet.VerticalEngine1.localEulerAngles.x, 1);
        Play.Seconds(20f);
        Assert.True(jet.Velocita > jet.StallSpeed, "flies on at " + jet.Velocita);
    }

    [Fact]
    public void HarrierSetsDownOnTheCarrierDeck()
    {
        Aircraft jet = AircraftTests.Fly("HAR", "Mission01");
        Transform deck = jet.goCarrier.transform;
        // Lifted off the catapult into a hover 20 m over the deck, at the ship's speed.
        jet.transform.parent = null;
        jet.GetComponent<Rigidbody>().isKinematic = false;
        jet.Stato = eAereoState.INVOLO;
        jet.SetPosition(deck.position + deck.forward * 20f + Vector3.up * 40f);
        jet.GetComponent<Rigidbody>().velocity = jet.goCarrier.GetComponent<Rigidbody>().velocity;
        jet.SetVertical(true);
        jet.SetPotenza(0.55f);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.INPONTE, 15f));
        // On its wheels, held by the brakes until it moves with the ship, not lifting off again.
        Assert.True(Play.Until(() => jet.Stato != eAereoState.INPONTE, 10f));
        Assert.Equal(eAereoState.APPONTATO, jet.Stato);
        Assert.Equal(jet.goCarrierShip.transform, jet.transform.parent);
        Play.Seconds(2f);
        Assert.Equal(eAereoState.APPONTATO, jet.Stato);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
    }

    [Fact]
    public void ThrottleGlowsBurnsFuelAndFlamesOut()
    {
        Aircraft jet = Play.Level("Mission02").ActiveAircraft;
        Material glow = jet.goEngines[0].GetComponent<Renderer>().material;
        AircraftTests.Press("Throttle up");
        AircraftTests.Press("Throttle up");
        Assert.Equal(1f, jet.Potenza, 3);
        Assert.True(jet.goBurnDx.activeSelf && jet.goBurnSx.activeSelf);
        Assert.Equal(1f, glow.GetColor("_TintColor").a, 3);
        Assert.Equal(1.65f, jet.goAudioTurbina.GetComponent<AudioSource>().pitch, 3);
        float fuel = jet.FuelLeft;
        Play.Seconds(1f);
        Assert.Equal(fuel - jet.FuelBurnFactor, jet.FuelLeft, 0);
        AircraftTests.Press("Throttle down");
        AircraftTests.Press("Throttle down");
        AircraftTests.Press("Throttle down");
        Assert.Equal(0.7f, jet.Potenza, 3);
        Assert.False(jet.goBurnDx.activeSelf);
        Assert.Equal(0.7f, glow.GetColor("_TintColor").a, 3);

        jet.FuelLeft = 1f;
        Play.Seconds(0.5f);
        Assert.Equal(0f, jet.FuelLeft);
        Assert.Equal(0f, jet.Potenza);
        Assert.Equal(0f, glow.GetColor("_TintColor").a);
        Assert.False(jet.goAudioTurbina.GetComponent<AudioSource>().isPlaying);
        AircraftTests.Press("Throttle up");
        Assert.Equal(0f, jet.Potenza);
        float speed = jet.Velocita;
        Play.Seconds(5f);
        Assert.True(jet.Velocita < speed - 5f, "glides slower without thrust");
    }

    [Fact]
    public void GearFlapsAirbrakeStallAndWingTrails()
    {
        Aircraft jet = Play.Level("Mission02").ActiveAircraft;
        WheelCollider wheel = jet.goWheelLeft.GetComponent<WheelCollider>();
        Renderer leg = jet.goLandingMeshesOn[1].GetComponent<Renderer>();
        Assert.Equal(eGearState.UP, jet.LandingGearState);
        AircraftTests.Press("Gear");
        Assert.Equal(eGearState.TODOWN, jet.LandingGearState);
        Assert.True(wheel.radius > 0f && leg.enabled);
        Play.Seconds(4.5f);
        Assert.Equal(eGearState.TODOWN, jet.LandingGearState);
        Play.Seconds(1f);
        Assert.Equal(eGearState.DOWN, jet.LandingGearState);
        AircraftTests.Press("Gear");
        Assert.Equal(eGearState.TOUP, jet.LandingGearState);
        Play.Seconds(5.5f);
        Assert.Equal(eGearState.UP, jet.LandingGearState);
        Assert.True(wheel.radius == 0f && !leg.enabled);

        // The airbrake opens its panels and slows the jet hard.
        float speed = jet.Velocita;
        Rewired.ReInput.players.GetPlayer(0).SetButton("Airbrake", true);
        Play.Seconds(3f);
        Assert.Equal(1f, jet.AirBrake);
        Assert.InRange(jet.goSpoilersx[0].transform.localEulerAngles.x, 300f, 330f);
        Assert.True(jet.Velocita < speed - 30f, "airbrake slows from " + speed + " to " + jet.Velocita);

        // Slow, idle and nose up: the stall alarm sounds.
        for (int i = 0; i < 8; i++) AircraftTests.Press("Throttle down");
        AircraftTests.Stick(-0.3f);
        Assert.True(Play.Until(() => jet.Stallo, 30f));
        Assert.True(jet.goAudioAlarm.GetComponent<AudioSource>().isPlaying);
        Rewired.ReInput.players.GetPlayer(0).SetButton("Airbrake", false);
        AircraftTests.Stick(0f);
        for (int i = 0; i < 10; i++) AircraftTests.Press("Throttle up");
        Assert.True(Play.Until(() => !jet.Stallo, 30f));
        Assert.False(jet.goAudioAlarm.GetComponent<AudioSource>().isPlaying);

        // A hard pull at speed leaves trails from the wing tips.
        Assert.True(Play.Until(() => jet.Velocita > 150f, 60f));
        TrailRenderer trail = jet.goWingDxTrailRenderer.GetComponent<TrailRenderer>();
        Assert.False(trail.enabled);
        AircraftTests.Stick(-1f);
        Assert.True(Play.Until(() => trail.enabled, 2f));
        AircraftTests.Stick(0f);
    }

    /// <summary>The jet put on a glide over KJFK's runway (heading 121°, its top 10 m up),
    /// the given distance before its middle.</summary>
    static Aircraft Approach(float before, float height, float speed)
    {
        Aircraft jet = Play.Level("Mission05").ActiveAircraft;
        Transform runway = null;
        foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
            if (c.name == "runway") runway = c.transform;
        jet.transform.rotation = runway.rotation;
        jet.SetPosition(runway.position - runway.forward * before + Vector3.up * height);
        jet.GetComponent<Rigidbody>().velocity = runway.forward * speed;
        jet.SetPotenza(0f);
        jet.SetFlaps(40f);
        return jet;
    }

    [Fact]
    public void LandsOnTheRunwayAndStopsAtTheAirport()
    {
        Aircraft jet = Approach(1800f, 15f, 95f);
        AircraftTests.Press("Gear");
        Assert.True(Play.Until(() => jet.Stato != eAereoState.INVOLO, 10f));
        Assert.Equal(eAereoState.ATTERRAGGIO, jet.Stato);
        Assert.Equal("KJFK", jet.AtterratoIn);
        Play.Seconds(1.5f);
        Assert.Equal(eAereoState.ATERRA, jet.Stato);
        Rewired.ReInput.players.GetPlayer(0).SetButton("Airbrake", true);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.ATTERRATOBASE, 40f));
        Assert.Equal("KJFK", jet.AtterratoIn);
        Assert.Equal(0f, jet.Velocita, 0);
        Rewired.ReInput.players.GetPlayer(0).SetButton("Airbrake", false);
    }

    [Fact]
    public void CrashesOnTheGroundOrIntoTheSea()
    {
        // Gear up, slow and level onto the runway: a belly landing, then the mission is lost.
        Aircraft jet = Approach(1800f, 15f, 95f);
        Assert.True(Play.Until(() => jet.Stato != eAereoState.INVOLO, 10f));
        Assert.Equal(eAereoState.COLLISIONETERRA, jet.Stato);
        Assert.True(jet.goModel.activeSelf);
        Assert.False(jet.goAudioTurbina.GetComponent<AudioSource>().isPlaying);
        Assert.True(Play.Until(() => Level.ActiveLevel.Gui.GetComponent<GUIManager>().Gameover.activeSelf, 5f));
        Assert.Equal("Ground", Level.ActiveLevel.DestroyedBy);

        // Diving into the sea: the wreck sinks through the lowered ocean, with a splash.
        jet = Play.Level("Mission04").ActiveAircraft;
        BoxCollider ocean = GameObject.Find("Ocean").GetComponent<BoxCollider>();
        float surface = ocean.center.y;
        jet.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
        jet.GetComponent<Rigidbody>().velocity = jet.transform.forward * 200f;
        Assert.True(Play.Until(() => jet.Stato == eAereoState.ESPLOSO, 15f));
        Assert.Equal("Ocean", jet.CollisionName);
        Assert.True(jet.goModelDestroyed.activeSelf && !jet.goModel.activeSelf);
        Assert.True(jet.goSplash.GetComponent<ParticleEmitter>().emit);
        Assert.Equal(0f, jet.goSplash.transform.position.y);
        Assert.Equal(surface - 6f, ocean.center.y);
        Assert.True(Play.Until(() => Level.ActiveLevel.Gui.GetComponent<GUIManager>().Gameover.activeSelf, 5f));
        Assert.Equal("Ocean", Level.ActiveLevel.DestroyedBy);
    }

    [Fact]
    public void Scratch()
    {
    }
}
