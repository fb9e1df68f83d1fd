using UnityEngine;
using Xunit;
using static AircraftTests;

public class CarrierTests
{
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
            Press("Hook");
        return jet;
    }

    [Fact]
    public void HookCatchesTheWireAheadAndStopsTheJetOnTheDeck()
    {
        for (int wire = 1; wire <= 4; wire++)
        {
            Aircraft jet = Trap(-172f + 12f * (wire - 1), true);
            Assert.True(Play.Until(() => jet.Stato == eAereoState.APPONTAGGIO, 5f) && jet.WireNumber == wire);
            Assert.True(Play.Until(() => jet.Stato == eAereoState.APPONTATO, 5f));
            Assert.True(jet.transform.parent == jet.goCarrierShip.transform && jet.GetComponent<Rigidbody>().isKinematic);
        }
        // With the hook up the jet rolls over the wires.
        Aircraft rolling = Trap(-160f, false);
        Play.Seconds(3f);
        Assert.True(rolling.Stato == eAereoState.INPONTE && rolling.WireNumber == 0);
    }

    [Fact]
    public void IflolsShowsTheGlideSlopeAndWarnsOffIt()
    {
        Aircraft jet = Trap(0f, false);
        Iflols lens = Object.FindObjectOfType<Iflols>();
        Transform hull = jet.goCarrier.transform;
        // Astern of the lens by the distance, at the angle above its height.
        System.Func<float, float, float> seen = (distance, angle) =>
        {
            jet.SetPosition(lens.transform.position - hull.forward * distance + Vector3.up * distance * Mathf.Tan(angle * Mathf.Deg2Rad));
            EngineHost.Step(Play.Frame);
            return lens.Meatball.localPosition.y;
        };
        MeshRenderer alarm = lens.Alarm.GetComponent<MeshRenderer>();
        Assert.Equal(0f, seen(1000f, 4f), 1);
        Assert.True(lens.Approach && !alarm.enabled);
        Assert.True(seen(1000f, 12f) == 1f && alarm.enabled);
        Assert.True(seen(1000f, -1f) < -0.5f && alarm.enabled);
        seen(7000f, 4f);
        Assert.False(lens.Approach);
        // Not in flight, no alarm.
        jet.Stato = eAereoState.INPONTE;
        seen(1000f, 12f);
        Assert.False(alarm.enabled);
    }
}
