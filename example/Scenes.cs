using UnityEngine;

/// <summary>
/// Placeholder scenes: the objects that the engine's scenes hold, blank but for the components
/// and children that the code looks up.
/// </summary>
public static class Scenes
{
    /// <summary>The game scene: its Manager instantiates the selected level.</summary>
    public static void Level1()
    {
        World.Build();
        new GameObject("Manager", typeof(Manager));
    }
}
