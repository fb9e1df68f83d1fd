using UnityEngine;
using Xunit;
using static AircraftTests;

public class WeaponTests
{
    /// <summary>Tutorial 2's jet with the AGM-45 selected, the given distance south of the oil
    /// depot OIL1 and heading for it, the radar on it as the tutorial's last steps set it.</summary>
    static Level Attack(float distance)
    {
        Level level = Play.Level("Mission02");
        // Until the depot's terrain comes in, OIL1 is its waypoint.
        Vector3 oil = GameObject.Find("OIL1").transform.position;
        Aim(level.ActiveAircraft, new Vector3(oil.x, 1000f, oil.z - distance), Vector3.forward);
        Assert.True(Play.Until(() => Depot() != null, 10f));
        level.SetRadarTargetByID("OIL1");
        Press("Change weapon");
        Assert.Equal("G45", level.ActiveAircraftWeaponName);
        return level;
    }

    static void Aim(Aircraft jet, Vector3 position, Vector3 direction)
    {
        jet.SetPosition(position);
        jet.transform.rotation = Quaternion.LookRotation(direction);
        jet.GetComponent<Rigidbody>().velocity = direction.normalized * 200f;
    }

    static GameObject Depot()
    {
        return RNavigator.ActiveNavigator.InstantiatedElements.Find(e => e.name == "OIL1");
    }

    static string Ammo(Level level)
    {
        return Level.FindGO(level.GUIControls, "GUIAmmo").GetComponent<GUIText>().text;
    }

    static int Count(string name)
    {
        return System.Array.FindAll(Object.FindObjectsOfType<Bullet>(), b => b.name == name).Length;
    }

    [Fact]
    public void MissilesFlyGuidedToATargetInRangeElseFallAndTheRackReloads()
    {
        Level level = Attack(8000f);
        Aircraft jet = level.ActiveAircraft;
        GameObject oil = Depot();
        // Out of range, or with no target, a missile falls.
        Transform missile = level.ActiveAircraftWeapon.transform.GetChild(0);
        Press("Fire");
        level.SetRadarTarget(null);
        Transform second = level.ActiveAircraftWeapon.transform.GetChild(0);
        Press("Fire");
        Play.Seconds(1f);
        Assert.True(missile.position.y < jet.transform.position.y - 3f && second.position.y < jet.transform.position.y - 3f);
        Assert.Equal("2", Ammo(level));

        // In range each flies to the nearest tank still standing; the empty rack is reloaded.
        level.SetRadarTargetByID("OIL1");
        Aim(jet, oil.transform.position + new Vector3(0f, 1000f, -3000f), Vector3.forward);
        EngineHost.Step(Play.Frame);
        Assert.Same(oil, level.CurrentMissileTarget);
        missile = level.ActiveAircraftWeapon.transform.GetChild(0);
        Press("Fire");
        Assert.Equal(RNavigator.ActiveNavigator.Airs, missile.parent);
        Assert.Equal(missile.gameObject.GetInstanceID().ToString(), missile.name);
        Play.Seconds(1f);
        Press("Fire");
        Assert.Equal("0", Ammo(level));
        Play.Seconds(1.1f);
        Assert.Equal("4", Ammo(level));
        Press("Fire");
        Assert.True(Play.Until(() => !RNavigator.ActiveNavigator.Elements.Exists(e => e.Id == "OIL1"), 20f));
        Assert.Empty(oil.GetComponent<DestroyableTarget>().DestroyableElements);
        Assert.DoesNotContain(level.TargetTags, t => t != null && t.Name == "OIL1");
        EngineHost.Step(Play.Frame);
        // The tutorial's last step, still to come, counts it as done.
        Assert.True(level.Steps[8].Accomplished);
        Assert.Contains("AGM-45", level.WeaponsUsed);

        level.AllowReload = false;
        for (int i = 0; i < 3; i++) Press("Fire");
        Play.Seconds(1.1f);
        Assert.Equal(0, level.ActiveAircraftWeapon.Ammo);
    }

    [Fact]
    public void FlaresAndGunRoundsHitTanksAndJets()
    {
        Level level = Attack(1000f);
        Aircraft jet = level.ActiveAircraft;
        // Four flares, once in two seconds.
        Press("Change weapon");
        Press("Fire");
        Assert.True(Count("Flare(Clone)") == 4 && level.Flares);
        Press("Fire");
        Assert.Equal(4, Count("Flare(Clone)"));
        Play.Seconds(1.5f);
        Assert.False(level.Flares);
        Play.Seconds(0.5f);
        Press("Fire");
        Assert.Equal(8, Count("Flare(Clone)"));

        // Ten rounds a second while the trigger is held, diving at a tank.
        Press("Change weapon");
        AircraftMachineGun gun = (AircraftMachineGun)level.ActiveAircraftWeapon;
        Transform tank = Depot().transform.GetChild(1);
        Aim(jet, tank.position + new Vector3(0f, 100f, -400f), new Vector3(0f, -94f, 400f));
        Hold("Fire", true);
        Play.Seconds(0.3f);
        Assert.True(gun.GetComponent<AudioSource>().isPlaying && Count("Bullet(Clone)") >= 2);
        Hold("Fire", false);
        Play.Seconds(0.5f);
        Assert.False(gun.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(gun.Ammo.ToString(), Ammo(level));
        Assert.InRange(gun.Ammo, 574, 576);
        Assert.Equal(2, Depot().GetComponent<DestroyableTarget>().DestroyableElements.Count);

        // Another jet's rounds damage this one, and shoot it down when its health is gone.
        Aim(jet, jet.transform.position + Vector3.up * 1000f, Vector3.forward);
        System.Action shoot = () =>
        {
            GameObject round = (GameObject)Object.Instantiate(Resources.Load("Weapons/Bullet"), jet.transform.position + Vector3.forward * 300f, Quaternion.LookRotation(Vector3.back));
            round.GetComponent<Bullet>().Launch("M29");
            Play.Seconds(0.5f);
        };
        shoot();
        Assert.Equal(jet.InitialHealth - 10, jet.Health);
        jet.Health = 5;
        shoot();
        Assert.Equal(eAereoState.ESPLOSO, jet.Stato);
        Assert.Equal("M29", level.DestroyedBy);
    }
}
