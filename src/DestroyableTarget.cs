using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A target made of DestroyableElements (its children). When the last one is destroyed the level
/// is told (Level.TargetDestroyed). VerticalOffset lifts the target above the terrain.
/// </summary>
public class DestroyableTarget : MonoBehaviour
{
    public float VerticalOffset;

    [HideInInspector] public List<DestroyableElement> DestroyableElements;

    void Awake()
    {
        DestroyableElements = new List<DestroyableElement>(GetComponentsInChildren<DestroyableElement>());
    }

    /// <summary>
    /// Called by an element once it is destroyed.
    /// </summary>
    public void ElementDestroyed(DestroyableElement element)
    {
        DestroyableElements.Remove(element);
        if (DestroyableElements.Count == 0)
        {
            Level.ActiveLevel.TargetDestroyed(gameObject);
        }
    }
}
