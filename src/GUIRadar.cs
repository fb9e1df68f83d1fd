/*
 * Draws a radar on the GUI centred at this object's position, read as fractions of screen width
 * and height: the current waypoint as a point plus a rim marker pointing toward it, and each
 * nearby enemy missile as a dot, starting or stopping the aircraft's missile alarm. Positions come
 * from the active StateManager and are turned into angles relative to the aircraft's yaw. Update
 * lets a left-shift press, a click or a touch inside the radar rectangle cycle to the next radar
 * target.
 */
using UnityEngine;

///<summary>
///GAME CLASS
/// - Displays the radar with waypoints and pursuit missiles.
///</summary>
public class GUIRadar : MonoBehaviour {

    public Texture PointTexture;
    public Texture WayPointTexture;
    public Texture MissileTexture;

    [HideInInspector]
    public float Distance;
    [HideInInspector]
    public float TargetAngle;

    public Vector3 RadarPosition = Vector3.zero;
    public float ScaleFactor = 100f;
    public float MaxDistance = 120f;
    public float RadarRadius = 1;
    public float RadarRadiusTablet = 1;
    public float UpdateInterval = 0.5f;
    /// <summary>
    /// Chosen in Start from RadarRadius or RadarRadiusTablet, as a fraction of screen height.
    /// </summary>
    private float radarRadius = 1f;
    private Rect rectScreen;

    void Start()
    {
        if (Master.IsTablet)
        {
            radarRadius = RadarRadiusTablet;
        }
        else
        {
            radarRadius = RadarRadius;
        }

        // rectScreen is in bottom-left-origin pixels, matching touch and mouse positions, starting
        // one radius left of and below the centre and spanning 2.5 radii each way.
        rectScreen = new Rect(transform.position.x * Screen.width - radarRadius * Screen.height, (transform.position.y - radarRadius) * Screen.height,
            radarRadius * Screen.height * 2.5f, radarRadius * Screen.height * 2.5f);
    }

    void OnGUI()
    {
        if (Master.Paused || Master.GameState != eGameState.PLAYING)
        {
            return;
        }

        if (Master.RemoteControlled && Level.ActiveLevel.Recording)
        {
            return;
        }

        Vector3 aircraftPos = StateManager.ActiveStateManager.AircraftPosition;
        float aircraftAzimuth = StateManager.ActiveStateManager.AircraftEulerAngles.y;
        if (Level.ActiveLevel.RadarCurrentWaypoint != null)
        {
            Vector3 waypos = StateManager.ActiveStateManager.TargetPosition;
            float wayazimuth = StateManager.ActiveStateManager.TargetEulerAngles.y;

            Distance = Vector3.Distance(aircraftPos, waypos);
            float dx = aircraftPos.x - waypos.x;
            float dy = aircraftPos.z - waypos.z;
            // Bearing to the waypoint in degrees, shifted by -270 and the aircraft yaw so the
            // radar turns with the aircraft.
            float angle = Mathf.Atan2(dx, dy) * Mathf.Rad2Deg - 270 - aircraftAzimuth;
            float azimuth = wayazimuth - aircraftAzimuth;
            TargetAngle = angle + 90f;

            // Polar to pixel offset: a waypoint 1000 units away with ScaleFactor 100 lands 10
            // pixels from the centre.
            float localX = Distance * Mathf.Cos(angle * Mathf.Deg2Rad);
            float localY = Distance * Mathf.Sin(angle * Mathf.Deg2Rad);
            localX /= ScaleFactor;
            localY /= ScaleFactor;

            // The matrix is saved so each rotation below applies to one texture only and is then
            // undone.
            Matrix4x4 m = GUI.matrix;
            // With the defaults the point shows only within 120 * 0.5 * 100 = 6000 units, while
            // the rim marker is drawn at any distance.
            if (Distance <= MaxDistance * 0.5 * ScaleFactor)
            {
                GUIUtility.RotateAroundPivot(azimuth, new Vector2(transform.position.x * Screen.width + localX, Screen.height - transform.position.y * Screen.height + localY));
                GUI.DrawTexture(new Rect(transform.position.x * Screen.width - 5f + localX, Screen.height - transform.position.y * Screen.height - 5f + localY, 10f, 10f), PointTexture);
                GUI.matrix = m;
            }

            // The rim marker sits radarRadius * Screen.height above the centre and is rotated
            // about the centre to point at the waypoint.
            GUIUtility.RotateAroundPivot(angle + 90f, new Vector2(transform.position.x * Screen.width, Screen.height - transform.position.y * Screen.height));
            GUI.DrawTexture(new Rect(transform.position.x * Screen.width - 2f, Screen.height - transform.position.y * Screen.height -
                radarRadius * Screen.height, 5f, 7f), WayPointTexture);
            GUI.matrix = m;
        }

        //MISSILES
        GameObject[] enemyMissiles = GameObject.FindGameObjectsWithTag("EnemyMissile");

        if (enemyMissiles.Length > 0)
        {
            foreach (GameObject g in enemyMissiles)
            {
                Distance = Vector3.Distance(aircraftPos, g.transform.position);

                // With the defaults only missiles within 120 * 100 * 0.8 = 9600 units are drawn,
                // and the first in range starts the alarm.
                if (Distance <= MaxDistance * ScaleFactor * 0.8f)
                {
                    if (!Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().isPlaying)
                    {
                        Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().Play();
                    }

                    float dx = aircraftPos.x - g.transform.position.x;
                    float dy = aircraftPos.z - g.transform.position.z;
                    float angle = Mathf.Atan2(dx, dy) * Mathf.Rad2Deg - 270 - aircraftAzimuth;
                    float localX = Distance * Mathf.Cos(angle * Mathf.Deg2Rad);
                    float localY = Distance * Mathf.Sin(angle * Mathf.Deg2Rad);
                    localX /= ScaleFactor;
                    localY /= ScaleFactor;

                    Vector2 p = new Vector2(transform.position.x * Screen.width + localX, Screen.height - transform.position.y * Screen.height + localY);

                    // p has its origin at the top of the screen, so y is flipped back before
                    // testing it against rectScreen.
                    if (rectScreen.Contains(new Vector2(p.x, Screen.height - p.y)))
                    {
                        GUI.DrawTexture(new Rect(p.x - 2f, p.y - 2f, 5f, 5f), MissileTexture);
                    }
                }
            }
        }
        else
        {
            if (Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().isPlaying)
            {
                Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
            }
        }
    }

    void Update()
    {
        if (Master.Paused || Master.GameState != eGameState.PLAYING)
        {
            return;
        }

        // Returns after cycling, so a click in the same frame is not also checked.
        if (!Master.Paused && Master.InputKeyboard && Input.GetKeyDown(KeyCode.LeftShift))
        {
            InputManager.ActiveInputManager.NextRadarTarget();
            return;
        }

        // Rebuilt every frame so the rectangle follows screen size changes.
        rectScreen = new Rect(transform.position.x * Screen.width - radarRadius * Screen.height, (transform.position.y - radarRadius) * Screen.height,
               radarRadius * Screen.height * 2.5f, radarRadius * Screen.height * 2.5f);

        if (!Master.InputKeyboard)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    // Each touch that begins inside the rectangle cycles once, so two new touches
                    // advance two targets.
                    if (rectScreen.Contains(t.position) && t.phase == TouchPhase.Began)
                    {
                        InputManager.ActiveInputManager.NextRadarTarget();
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0) && rectScreen.Contains(Input.mousePosition))
        {
            InputManager.ActiveInputManager.NextRadarTarget();
        }
    }
}
