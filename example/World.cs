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
        navigator.ext = NoiseTexture();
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

    /// <summary>The navigator's 65 × 65 relief noise in the alpha channel: smooth value noise on an
    /// 8 × 8 grid, 0 to 0.1 (TerrainPart scales it by the land's height, so lowland gets hills of up
    /// to ~100 m), seeded so every run has the same relief.</summary>
    static Texture2D NoiseTexture()
    {
        System.Random random = new System.Random(65);
        float[,] lattice = new float[9, 9];
        for (int i = 0; i < 9; i++)
            for (int j = 0; j < 9; j++)
                lattice[i, j] = (float)random.NextDouble();
        Color[] pixels = new Color[65 * 65];
        for (int y = 0; y < 65; y++)
        {
            for (int x = 0; x < 65; x++)
            {
                int i = Mathf.Min(x / 8, 7), j = Mathf.Min(y / 8, 7);
                float s = Smooth(x / 8f - i), t = Smooth(y / 8f - j);
                float bottom = Mathf.Lerp(lattice[i, j], lattice[i + 1, j], s);
                float top = Mathf.Lerp(lattice[i, j + 1], lattice[i + 1, j + 1], s);
                pixels[y * 65 + x] = new Color(1f, 1f, 1f, 0.1f * Mathf.Lerp(bottom, top, t));
            }
        }
        Texture2D texture = new Texture2D(65, 65, TextureFormat.RGBA32, false);
        texture.SetPixels(pixels);
        texture.Apply();
        return texture;
    }

    static float Smooth(float t)
    {
        return t * t * (3f - 2f * t);
    }
}
