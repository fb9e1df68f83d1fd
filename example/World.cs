using UnityEngine;

/// <summary>
/// The world's objects in scene level1: the navigator "Terrains" with its nine terrain parts, the
/// ocean with the cloud layers, the parents of waypoints and air elements, and the state manager.
/// </summary>
public static class World
{
    /// <summary>The ocean's side, more than the three terrain parts it spans, and its depth.</summary>
    const float OceanSide = 120000f;
    const float OceanDepth = 100f;

    public static void Build()
    {
        RNavigator navigator = new GameObject("Terrains").AddComponent<RNavigator>();
        // The relief noise: a blank 65 × 65 texture.
        navigator.NoiseTexture = new Texture2D(65, 65, TextureFormat.RGBA32, false);
        navigator.Terrain1 = Part(navigator, "Terrain1");
        navigator.Terrain2 = Part(navigator, "Terrain2");
        navigator.Terrain3 = Part(navigator, "Terrain3");
        navigator.Terrain4 = Part(navigator, "Terrain4");
        navigator.Terrain5 = Part(navigator, "Terrain5");
        navigator.Terrain6 = Part(navigator, "Terrain6");
        navigator.Terrain7 = Part(navigator, "Terrain7");
        navigator.Terrain8 = Part(navigator, "Terrain8");
        navigator.Terrain9 = Part(navigator, "Terrain9");

        // The sea, following the aircraft: a solid box whose top is at y = 0. Layer 1, which
        // JetCollisione counts as a crash like the ground.
        GameObject ocean = new GameObject("Ocean", typeof(MeshRenderer), typeof(CyvavanWaterMove), typeof(OceanMove), typeof(WaterAd));
        ocean.layer = 1;
        ocean.GetComponent<MeshRenderer>().localBounds = new Bounds(Vector3.zero, new Vector3(OceanSide, 0f, OceanSide));
        WorldPrefabs.Box(ocean, new Vector3(OceanSide, OceanDepth, OceanSide));
        navigator.Ocean = ocean.transform;
        // The cloud layers go with the ocean, so they stay over the aircraft.
        navigator.CloudsLayer1Transform = WorldPrefabs.Child(ocean, "CloudsLayer1", Vector3.zero, typeof(MeshRenderer)).transform;
        navigator.CloudsLayer2Transform = WorldPrefabs.Child(ocean, "CloudsLayer2", Vector3.zero, typeof(MeshRenderer)).transform;

        new GameObject("Waypoints");
        new GameObject("Airs");
        // Nothing in the game creates it: the scene holds it.
        new GameObject("StateManager", typeof(StateManager));
    }

    /// <summary>A terrain part: its terrain ("TerrainSD", ground, 1000 m down so that sea level is
    /// 1000 m up its heights), the parent of its clouds and of the elements it places.</summary>
    static TerrainPart Part(RNavigator navigator, string name)
    {
        GameObject go = WorldPrefabs.Child(navigator.gameObject, name, Vector3.zero);
        GameObject sd = WorldPrefabs.Child(go, "TerrainSD", new Vector3(0f, -1000f, 0f), typeof(Terrain), typeof(TerrainCollider));
        sd.layer = WorldPrefabs.Ground;
        TerrainData data = new TerrainData();
        data.heightmapResolution = 65;
        data.alphamapResolution = 64;
        sd.GetComponent<Terrain>().terrainData = data;
        TerrainPart part = go.AddComponent<TerrainPart>();
        part.PartGOSD = sd;
        part.CloudsTransform = WorldPrefabs.Child(go, "Clouds", Vector3.zero).transform;
        part.Elements = WorldPrefabs.Child(go, "Elements", Vector3.zero).transform;
        return part;
    }
}
