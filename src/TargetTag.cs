using UnityEngine;

/// <summary>
/// Marks an object the radar can point at: an airport, the carrier, a waypoint or a mission
/// element. Name is the id the levels and the radar know it by.
/// </summary>
public class TargetTag : MonoBehaviour
{
    public string Name = string.Empty;
    public bool IsWaypoint;
    public bool IsAirTarget;
    public bool IsEnemy;
}
