using UnityEngine;

/// <summary>
/// The map screen now shown: its GameObject, which holds a ViewManagerBase, or null.
/// </summary>
public static class ViewMaster
{
    public static GameObject ActiveViewManager;
}
