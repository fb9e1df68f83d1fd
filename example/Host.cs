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
        MenuScene.Register();
        Prefabs.Register();
    }

    /// <summary>A fresh engine with the given level selected, its scene loaded; "menu" loads the menu scene.</summary>
    public static void StartLevel(string levelName)
    {
        Setup();
        EngineHost.Reset();
        if (levelName == "menu")
        {
            EngineHost.LoadScene("menu");
            return;
        }
        Master.SelectedLevelName = levelName;
        EngineHost.LoadScene("level1");
    }
}
