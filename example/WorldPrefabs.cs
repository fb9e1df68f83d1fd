using System;
using UnityEngine;

/// <summary>
/// Placeholder prefabs of the world: the weather set, clouds, airports and runways, the carrier,
/// the waypoint and the ground elements the levels name, and the blank art they load.
/// </summary>
public static class WorldPrefabs
{
    /// <summary>The layer of the ground: terrains, runways and platforms, the carrier deck.</summary>
    public const int Ground = 15;
    /// <summary>Top of the carrier deck above the water; a jet standing on it has its origin ~2 m
    /// higher (Carrier.DeckHeight), as the aircraft's altitude ray starts 2 m below it.</summary>
    const float DeckTop = 18f;

    public static void Register()
    {
        EngineHost.RegisterBlankArt("Textures/", typeof(Texture2D));
        EngineHost.RegisterBlankArt("Audio/", typeof(AudioClip));
        EngineHost.RegisterPrefab("WeatherSets/DAY", WeatherDay);
        EngineHost.RegisterPrefab("Scene/Cloud", Cloud);
        EngineHost.RegisterPrefab("Elements/waypoint", () => new GameObject("waypoint", typeof(TargetTag)));
        EngineHost.RegisterPrefab("Elements/Airports/airport", Airport);
        for (int i = 0; i <= 4; i++)
        {
            string name = "airport" + i;
            EngineHost.RegisterPrefab("Elements/Airports/" + name, () => new GameObject(name, typeof(AutoLevel)));
        }
        for (int i = 0; i <= 8; i++)
        {
            int size = i;
            EngineHost.RegisterPrefab("Elements/Runways/runway" + size, () => Runway(size));
            EngineHost.RegisterPrefab("Elements/Runways/runway" + size + "lights", () => RunwayLights(size));
        }
        EngineHost.RegisterPrefab("Carriers/CAR", AircraftCarrier);
        EngineHost.RegisterPrefab("Elements/OIL", Oil);
        EngineHost.RegisterBlankArt("Elements/Buildings/Materials/", typeof(Material));
        EngineHost.RegisterPrefab("Elements/Buildings/hangar", Hangar);
        EngineHost.RegisterPrefab("Elements/SHP", Ship);
        EngineHost.RegisterPrefab("Elements/M29", Mig);
    }

    /// <summary>A child object at a local position, with the given components.</summary>
    public static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        return Child(parent, name, Vector3.zero, components);
    }

    /// <summary>A box collider on the object; its top at the object's origin unless a centre is given.</summary>
    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        return Box(go, size, new Vector3(0f, -size.y / 2f, 0f), trigger);
    }

    public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    static Material Blank(string name)
    {
        Material material = new Material((Shader)null);
        material.name = name;
        return material;
    }

    /// <summary>The day weather: blank materials for the ocean and clouds, one cloud setting, no
    /// lights, and the rain (off until WeatherSet.Awake turns it on).</summary>
    static GameObject WeatherDay()
    {
        GameObject root = new GameObject("DAY");
        WeatherSet set = root.AddComponent<WeatherSet>();
        set.OceanMaterial = Blank("Ocean");
        // The wave values that WaterAd reads from the ocean material.
        set.OceanMaterial.SetVector("WaveSpeed", new Vector4(19f, 9f, -16f, -7f));
        set.OceanMaterial.SetFloat("_WaveScale", 0.02f);
        set.CloudsLayer1Material = Blank("CloudsLayer1");
        set.CloudsLayer1aMaterial = Blank("CloudsLayer1a");
        set.CloudsLayer2Material = Blank("CloudsLayer2");
        set.CloudsLayer2aMaterial = Blank("CloudsLayer2a");
        set.CloudsMaterial = Blank("Clouds");
        set.CloudsSettings = new[] { new CloudsSetting { CloudsQuantityMin = 3, CloudsQuantityMax = 6 } };
        set.Lights = false;
        GameObject rain = Child(root, "Rain", Vector3.zero, typeof(ParticleEmitter), typeof(ParticleRenderer), typeof(RainFollow));
        rain.SetActive(false);
        set.Rain = rain;
        return root;
    }

    /// <summary>A cloud cluster: TerrainPart puts it 3200 m up, RandomClouds scatters its particles
    /// about that height.</summary>
    static GameObject Cloud()
    {
        GameObject cloud = new GameObject("Cloud", typeof(ParticleEmitter), typeof(ParticleRenderer));
        RandomClouds scatter = cloud.AddComponent<RandomClouds>();
        scatter.HeightMin = 3000f;
        scatter.HeightMax = 3400f;
        return cloud;
    }

    /// <summary>An airport: its radar tag on a child, which TerrainPart moves onto the first runway.</summary>
    static GameObject Airport()
    {
        GameObject airport = new GameObject("airport");
        Child(airport, "Target", Vector3.zero, typeof(TargetTag));
        return airport;
    }

    /// <summary>runwayN, the bucket RNavigator puts the data's length in: 500 + 500·N m long, a
    /// 45 m strip on a 300 m platform (both ground, tops at the origin), the taxi road beside it,
    /// the takeoff mark and the end idents.</summary>
    static GameObject Runway(int size)
    {
        float length = 500f + 500f * size;
        GameObject runway = new GameObject("runway" + size);
        GameObject platform = Child(runway, "platform", Vector3.zero, typeof(MeshRenderer));
        platform.layer = Ground;
        Box(platform, new Vector3(300f, 1f, length));
        GameObject strip = Child(runway, "runway", Vector3.zero, typeof(MeshRenderer));
        strip.layer = Ground;
        strip.GetComponent<MeshRenderer>().sharedMaterial = Blank("runway");
        Box(strip, new Vector3(45f, 1f, length));
        Child(runway, "taxiroad", new Vector3(100f, 0f, 0f), typeof(MeshRenderer));
        Child(runway, "TakeoffTag", new Vector3(0f, 0f, -length / 2f + 100f));
        Child(runway, "le_ident", new Vector3(0f, 0f, -length / 2f), typeof(TextMesh));
        Child(runway, "he_ident", new Vector3(0f, 0f, length / 2f), typeof(TextMesh));
        return runway;
    }

    /// <summary>The runway's lights at night: TimeLights blinks its first child.</summary>
    static GameObject RunwayLights(int size)
    {
        GameObject lights = new GameObject("runway" + size + "lights", typeof(TimeLights));
        Child(lights, "Lights", Vector3.zero, typeof(Light));
        return lights;
    }

    /// <summary>The carrier "Carriers/CAR": a 330 × 75 m deck (ground) whose top is 18 m above the
    /// water on the sailing "Carrier" (its radar tag, the arresting wires, the glide-slope lights),
    /// and the gently pitching "CarrierShip" with the catapult and the landing lights.</summary>
    static GameObject AircraftCarrier()
    {
        GameObject root = new GameObject("CAR");
        GameObject hull = Child(root, "Carrier", Vector3.zero, typeof(Rigidbody), typeof(TargetTag));
        hull.layer = Ground;
        hull.GetComponent<Rigidbody>().isKinematic = true;
        Box(hull, new Vector3(75f, DeckTop, 330f), new Vector3(0f, DeckTop / 2f, 0f));
        // Wires across the stern, 12 m apart, deep enough along the deck for a step at landing speed.
        for (int n = 1; n <= 4; n++)
            Box(Child(hull, "cavo" + n, new Vector3(0f, DeckTop, -125f + 12f * (n - 1))), new Vector3(30f, 1f, 3f), Vector3.zero, true);
        // The lens at the height (27.2 m) Iflols measures the approach from, looking aft along the deck.
        Iflols iflols = Child(hull, "Iflols", new Vector3(-30f, 27.2f, -10f), typeof(Iflols)).GetComponent<Iflols>();
        iflols.Meatball = Child(iflols.gameObject, "Meatball", Vector3.zero).transform;
        iflols.Alarm = Child(iflols.gameObject, "Alarm", Vector3.zero, typeof(MeshRenderer)).transform;

        GameObject ship = Child(hull, "CarrierShip", Vector3.zero, typeof(Rigidbody));
        ship.GetComponent<Rigidbody>().isKinematic = true;
        // The deck collider stays level under the pitching ship: past 0.3° (the component's default
        // is 3°) the catapult's run would dip the jet's belly into the deck's bow.
        Beccheggio pitch = ship.AddComponent<Beccheggio>();
        pitch.RollAngle = 0.25f;
        pitch.RollAngleVariation = 0.05f;
        GameObject landingLights = Child(ship, "LandingLights", new Vector3(0f, DeckTop, -120f), typeof(Light));
        landingLights.tag = "LandingLights";
        Transform catapult = Child(ship, "Catapult", new Vector3(10f, DeckTop, 60f)).transform;

        Carrier carrier = hull.AddComponent<Carrier>();
        carrier.DeckHeight = DeckTop + 2f;
        carrier.Catapult = catapult;
        return root;
    }

    /// <summary>The oil depot "Elements/OIL": three tanks the missiles and the jet can destroy.</summary>
    static GameObject Oil()
    {
        GameObject oil = new GameObject("OIL", typeof(TargetTag), typeof(DestroyableTarget));
        oil.GetComponent<TargetTag>().IsEnemy = true;
        for (int n = 0; n < 3; n++)
        {
            GameObject tank = Child(oil, "Tank" + (n + 1), new Vector3(30f * (n - 1), 0f, 0f), typeof(DestroyableElement));
            Box(tank, new Vector3(20f, 12f, 20f), new Vector3(0f, 6f, 0f));
            // Its fire burns out: TimeDestroyer removes it 4 s after DestroyableElement shows it.
            GameObject fire = Child(tank, "Explosion", Vector3.zero, typeof(ParticleEmitter), typeof(TimeDestroyer));
            fire.GetComponent<TimeDestroyer>().Delay = 4f;
            fire.SetActive(false);
            tank.GetComponent<DestroyableElement>().Explosion = fire;
        }
        return oil;
    }

    /// <summary>An airport's hangar "Elements/Buildings/hangar": its material by quality level.</summary>
    static GameObject Hangar()
    {
        GameObject hangar = new GameObject("hangar", typeof(MeshRenderer));
        QualityMaterials materials = hangar.AddComponent<QualityMaterials>();
        materials.StandardMaterial = "Elements/Buildings/Materials/hangar";
        materials.HighMaterial = "Elements/Buildings/Materials/hangar_high";
        return hangar;
    }

    /// <summary>A ship "Elements/SHP" on patrol: TrajectoryControllerSimple sails it toward the
    /// second point of its route, which stays where the element was placed.</summary>
    static GameObject Ship()
    {
        GameObject root = new GameObject("SHP");
        GameObject route = Child(root, "Route", Vector3.zero);
        Child(route, "P0", Vector3.zero);
        Child(route, "P1", new Vector3(2000f, 0f, 2000f));
        GameObject ship = Child(root, "Ship", Vector3.zero, typeof(TargetTag), typeof(Rigidbody));
        ship.GetComponent<Rigidbody>().useGravity = false;
        TrajectoryControllerSimple sail = ship.AddComponent<TrajectoryControllerSimple>();
        sail.Trajectory = route.transform;
        sail.TargetSpeed = 10f;
        return root;
    }

    /// <summary>An enemy jet "Elements/M29", an air element 1500 m up flying north at a steady 150
    /// m/s (MoveObject).</summary>
    static GameObject Mig()
    {
        GameObject mig = new GameObject("M29", typeof(Rigidbody), typeof(MoveObject));
        mig.GetComponent<Rigidbody>().useGravity = false;
        mig.GetComponent<MoveObject>().SpeedZ = 150f;
        mig.AddComponent<DestroyableTarget>().VerticalOffset = 1500f;
        TargetTag tag = mig.AddComponent<TargetTag>();
        tag.IsAirTarget = true;
        tag.IsEnemy = true;
        Box(Child(mig, "Body", Vector3.zero, typeof(DestroyableElement)), new Vector3(12f, 4f, 17f), Vector3.zero);
        return mig;
    }
}
