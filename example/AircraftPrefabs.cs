using System;
using UnityEngine;

/// <summary>
/// Placeholder prefabs of the aircraft that no level of this program picks, under the path from
/// which Level loads Master.Aircraft: the F18's shape (LevelPrefabs.Jet) with each model's class,
/// its clean flap band's values, and its own parts: the F14's and TORNADO's swinging wings and
/// shadows (and the TORNADO's "Weapons" group, whose stores slide with the wings), the HAR's
/// swivelling engines.
/// </summary>
public static class AircraftPrefabs
{
    const string AircraftArt = "Aircrafts/Art/";

    static readonly Type[] Models =
    {
        typeof(Aircraft_A10), typeof(Aircraft_A6), typeof(Aircraft_EF), typeof(Aircraft_F14),
        typeof(Aircraft_F16), typeof(Aircraft_F22), typeof(Aircraft_HAR), typeof(Aircraft_M29),
        typeof(Aircraft_RAFALE), typeof(Aircraft_SU47), typeof(Aircraft_TORNADO)
    };

    public static void Register()
    {
        foreach (Type model in Models)
        {
            string name = model.Name.Substring("Aircraft_".Length);
            EngineHost.RegisterPrefab(string.Format("Aircrafts/{0}/{0}", name), () => Build(name, model));
        }
    }

    static GameObject Build(string name, Type model)
    {
        GameObject root = LevelPrefabs.Jet(name, model);
        Aircraft jet = root.GetComponent<Aircraft>();
        jet.SetFlaps(0f);
        Aircraft_F14 f14 = jet as Aircraft_F14;
        if (f14 != null)
        {
            f14.Shadow_F14a = Resources.Load<Material>(AircraftArt + "F14_shadow_a");
            f14.Shadow_F14b = Resources.Load<Material>(AircraftArt + "F14_shadow_b");
        }
        Aircraft_TORNADO tornado = jet as Aircraft_TORNADO;
        if (tornado != null)
        {
            tornado.Shadow_Tornado1 = Resources.Load<Material>(AircraftArt + "Tornado_shadow_1");
            tornado.Shadow_Tornado2 = Resources.Load<Material>(AircraftArt + "Tornado_shadow_2");
            // Stores under the fuselage and the wings: those out on the wings move in as they sweep.
            GameObject weapons = WorldPrefabs.Child(root, "Weapons", new Vector3(0f, -1f, 0f));
            float[] pylons = { 0f, -1.5f, 1.5f, -2.5f, 2.5f, -3.5f, 3.5f };
            for (int i = 0; i < pylons.Length; i++)
            {
                GameObject store = WorldPrefabs.Child(weapons, "Store" + (i + 1), new Vector3(pylons[i], 0f, -0.5f), typeof(MeshRenderer), typeof(Rigidbody));
                store.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
        Aircraft_HAR har = jet as Aircraft_HAR;
        if (har != null)
        {
            // Light and powerful enough to hover: its lift jets hold it up from about 0.6 throttle.
            root.GetComponent<Rigidbody>().mass = 10000f;
            har.MaxPower = 100000f;
            har.VerticalEngine1 = WorldPrefabs.Child(root, "VerticalEngine1", new Vector3(-1f, -0.5f, 0.5f), typeof(MeshRenderer)).transform;
            har.VerticalEngine2 = WorldPrefabs.Child(root, "VerticalEngine2", new Vector3(1f, -0.5f, 0.5f), typeof(MeshRenderer)).transform;
        }
        return root;
    }
}
