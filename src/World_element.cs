/// <summary>
/// An object of the scenario placed in the world by the navigator: a ground element, an air element
/// or the carrier ("CAR"), spawned from "Elements/{ResourceName}" and named by its Id.
/// </summary>
public class World_element
{
    public string Id;
    public string ResourceName;
    public float Latitude;
    public float Longitude;
    /// <summary>
    /// Also shown as a waypoint on the radar.
    /// </summary>
    public bool IsWaypoint;
    /// <summary>
    /// Spawned in the air under the navigator's Airs, and kept across terrain reloads.
    /// </summary>
    public bool IsAir;
}
