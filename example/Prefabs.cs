using UnityEngine;

/// <summary>
/// Placeholder prefabs, one for each path that the code loads with Resources.Load.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        WorldPrefabs.Register();
        LevelPrefabs.Register();
        AircraftPrefabs.Register();
    }
}
