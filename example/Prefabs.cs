using UnityEngine;

/// <summary>
/// Placeholder prefabs, one for each path that the code loads with Resources.Load.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        for (int i = 1; i <= 5; i++)
        {
            string name = string.Format("Mission{0:00}", i);
            EngineHost.RegisterPrefab("Levels/" + name, () => new GameObject(name));
        }
    }
}
