/// <summary>
/// An object of a scenario (carrier, target, aircraft, waypoint) with its position; the levels
/// turn the ones with a ResourceName into World_elements.
/// </summary>
public class MngScenarioObject
{
    public string ID;
    public string Name;
    public string ResourceName;
    public float Latitude;
    public float Longitude;
    public bool IsEnemy;
    public bool IsWaypoint;
    public bool IsMainTarget;
}
