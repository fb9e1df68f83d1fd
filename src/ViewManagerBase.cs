using UnityEngine;

/// <summary>
/// Base of the map screens. It keeps the zoom (the map camera's orthographic size) that MapMove
/// reports, so the screen opens again at the zoom the player left it.
/// </summary>
public class ViewManagerBase : MonoBehaviour
{
    public float ActualZoom = 0.3f;
}
