using UnityEngine;

/// <summary>
/// Draws, with its LineRenderer, the glide path to the current radar waypoint: up from the
/// waypoint at GlideSlope degrees along its heading (a runway's tag carries the runway's), toward
/// the side the aircraft is on, or astern for the carrier. It shows while the landing path is on
/// (Master.LandingPathEnabled) and the aircraft is within maxDistance of the waypoint. Its
/// automatic control also waits for the gear to be down; DisableAutoControls drops that.
/// </summary>
public class LandingPathDraw : MonoBehaviour
{
    public static LandingPathDraw instance;

    public float maxDistance = 15000f;
    public float GlideSlope = 3f;

    private bool autoControls = true;

    void Awake()
    {
        instance = this;
    }

    public void DisableAutoControls()
    {
        autoControls = false;
    }

    void LateUpdate()
    {
        LineRenderer line = GetComponent<LineRenderer>();
        AircraftBase aircraft = Level.ActiveLevel.ActiveAircraft;
        TargetTag waypoint = Level.ActiveLevel.RadarCurrentWaypoint;

        line.enabled = Master.LandingPathEnabled && aircraft != null && waypoint != null
            && (!autoControls || aircraft.LandingGearState == eGearState.DOWN)
            && Vector3.Distance(aircraft.transform.position, waypoint.transform.position) < maxDistance;
        if (!line.enabled)
        {
            return;
        }

        Vector3 touchdown = waypoint.transform.position;
        Vector3 approach = Quaternion.Euler(0f, waypoint.transform.eulerAngles.y, 0f) * Vector3.back;
        if (waypoint.Name != "CAR" && Vector3.Dot(aircraft.transform.position - touchdown, approach) < 0f)
        {
            approach = -approach;
        }
        line.SetPosition(0, touchdown);
        line.SetPosition(1, touchdown + approach * maxDistance + Vector3.up * maxDistance * Mathf.Tan(GlideSlope * Mathf.Deg2Rad));
    }
}
