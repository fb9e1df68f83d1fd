using UnityEngine;

/// <summary>
/// Base of the sliding panels that hold screen controls.
/// </summary>
public class SlidePanelBase : MonoBehaviour
{
}
