using UnityEngine;

/// <summary>
/// The host's part of the engine: registers the placeholder scenes, prefabs and blank art that the
/// game loads, the way the engine's project would hold them.
/// </summary>
public static class Host
{
    static bool registered;

    public static void Setup()
    {
        if (registered) return;
        registered = true;
        EngineHost.RegisterScene("level1", Scenes.Level1);
        Prefabs.Register();
    }

    /// <summary>A fresh engine with the given level selected, its scene loaded.</summary>
    public static void StartLevel(string levelName)
    {
        Setup();
        EngineHost.Reset();
        Master.SelectedLevelName = levelName;
        EngineHost.LoadScene("level1");
    }
}
