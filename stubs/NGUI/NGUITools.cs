// Stand-in for the NGUI user-interface plug-in: NGUITools.
using UnityEngine;

public static class NGUITools
{
    /// <summary>The first T on the object or on one of its parents, active or not; null if none.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T found = t.gameObject.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}
