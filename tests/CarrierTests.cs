using UnityEngine;
using Xunit;

public class CarrierTests
{
    [Fact]
    public void CatapultLaunchesTheJetOffThePitchingDeck()
    {
        Aircraft jet = Play.Level("Mission01").ActiveAircraft;
        Transform ship = jet.goCarrierShip.transform;
        Assert.Equal(eAereoState.LANCIOPRONTO, jet.Stato);
        // Held on the catapult, the jet pitches with the ship, to one side and then the other.
        float low = 0f, high = 0f;
        for (int i = 0; i < 900; i++)
        {
            EngineHost.Step(Play.Frame);
            float pitch = Mathf.DeltaAngle(0f, ship.eulerAngles.x);
            low = Mathf.Min(low, pitch);
            high = Mathf.Max(high, pitch);
            Assert.Equal(pitch, Mathf.DeltaAngle(0f, jet.transform.eulerAngles.x), 2);
        }
        Assert.True(low < -0.1f && high > 0.1f && low >= -0.41f && high <= 0.41f, low + " to " + high);

        for (int i = 0; i < 10; i++) AircraftTests.Press("Throttle up");
        AircraftTests.Press("Launch");
        Assert.Equal(eAereoState.LANCIO, jet.Stato);
        Assert.True(jet.goSmokeLaunch.GetComponent<ParticleEmitter>().emit);
        Assert.True(Play.Until(() => jet.Stato == eAereoState.INVOLO, 3f));
        Assert.True(jet.Velocita > jet.StallSpeed * 1.4f);
        Assert.Null(jet.transform.parent);
        Play.Seconds(3f);
        Assert.False(jet.goSmokeLaunch.GetComponent<ParticleEmitter>().emit);
        Assert.Equal(eAereoState.INVOLO, jet.Stato);
        Assert.True(jet.transform.position.y > 20f);
    }

    /// <summary>The jet, off the catapult, dropped onto the deck from 3 m up at 60 m/s over the
    /// ship's speed, from the given distance along the deck (its stern is at -165).</summary>
    static Aircraft Trap(float z, bool hook)
    {
        Aircraft jet = Play.Level("Mission01").ActiveAircraft;
        Transform hull = jet.goCarrier.transform;
        jet.transform.parent = null;
        jet.GetComponent<Rigidbody>().isKinematic = false;
        jet.Stato = eAereoState.INVOLO;
        jet.transform.rotation = hull.rotation;
        jet.SetPosition(hull.TransformPoint(new Vector3(0f, 23f, z)));
        jet.GetComponent<Rigidbody>().velocity = jet.goCarrier.GetComponent<Rigidbody>().velocity + hull.forward * 60f;
        jet.SetFlaps(40f);
        if (hook)
            AircraftTests.Press("Hook");
        return jet;
    }

    [Fact]
    public void HookCatchesTheWireAheadAndStopsTheJetOnTheDeck()
    {
        for (int wire = 1; wire <= 4; wire++)
        {
            Aircraft jet = Trap(-172f + 12f * (wire - 1), true);
            Assert.True(Play.Until(() => jet.Stato == eAereoState.APPONTAGGIO, 5f));
            Assert.Equal(wire, jet.WireNumber);
            Assert.True(Play.Until(() => jet.Stato == eAereoState.APPONTATO, 5f));
            Assert.Equal(jet.goCarrierShip.transform, jet.transform.parent);
            Assert.Equal(20f, jet.transform.localPosition.y, 3);
        }
        // With the hook up the jet rolls over the wires.
        Aircraft rolling = Trap(-160f, false);
        Play.Seconds(3f);
        Assert.Equal(eAereoState.INPONTE, rolling.Stato);
        Assert.Equal(0, rolling.WireNumber);
    }

    [Fact]
    public void IflolsShowsTheGlideSlopeAndWarnsOffIt()
    {
        Aircraft jet = Play.Level("Mission01").ActiveAircraft;
        Iflols lens = Object.FindObjectOfType<Iflols>();
        Transform hull = jet.goCarrier.transform;
        jet.transform.parent = null;
        jet.GetComponent<Rigidbody>().isKinematic = false;
        jet.Stato = eAereoState.INVOLO;
        // Astern of the lens by the distance, at the angle above its height.
        System.Func<float, float, float> seen = (distance, angle) =>
        {
            jet.SetPosition(lens.transform.position - hull.forward * distance + Vector3.up * distance * Mathf.Tan(angle * Mathf.Deg2Rad));
            EngineHost.Step(Play.Frame);
            return lens.Meatball.localPosition.y;
        };
        MeshRenderer alarm = lens.Alarm.GetComponent<MeshRenderer>();
        Assert.Equal(0f, seen(1000f, 4f), 1);
        Assert.True(lens.Approach);
        Assert.False(alarm.enabled);
        Assert.Equal(1f, seen(1000f, 12f));
        Assert.True(alarm.enabled);
        Assert.True(seen(1000f, -1f) < -0.5f);
        Assert.True(alarm.enabled);
        seen(7000f, 4f);
        Assert.False(lens.Approach);
        jet.Stato = eAereoState.INPONTE;
        seen(1000f, 12f);
        Assert.False(alarm.enabled);
    }
}
