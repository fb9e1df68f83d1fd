/*
 * Keeps a snapshot of the active aircraft's flight data and the current radar waypoint, reachable
 * through the static ActiveStateManager. Each physics step, when a level is loaded, the game state
 * is PLAYING and the game is not paused, FixedUpdate reads the aircraft and level values and
 * passes them to SetAircraft and SetTarget, which store them in the public fields. On a server
 * with Master.RemoteControlled set, each setter also sends the same values as an RPC to the other
 * peers, which run the same method on their side.
 */
using UnityEngine;
using System.Collections;

public class StateManager : MonoBehaviour
{
    [HideInInspector]
    public static StateManager ActiveStateManager = null;
    [HideInInspector]
    public int ILSState = 0;
    [HideInInspector]
    public float Speed = 0.0f;
    [HideInInspector]
    public float Altitude;
    [HideInInspector]
    public bool CombactMode = false;
    [HideInInspector]
    public bool Vertical;
    [HideInInspector]
    public Vector3 AircraftPosition = Vector3.zero;
    [HideInInspector]
    public Vector3 AircraftEulerAngles = Vector3.zero;

    [HideInInspector]
    public Vector3 TargetPosition = Vector3.zero;
    [HideInInspector]
    public Vector3 TargetEulerAngles = Vector3.zero;

    [HideInInspector]
    public float FuelLeft = 1.0f;
    [HideInInspector]
    public string TargetName = string.Empty;
    /// <summary>
    /// Starts at -1, while ILSState starts at 0, so the two read differently until the first
    /// SetAircraft call.
    /// </summary>
    [HideInInspector]
    public int IflolsState = -1;

    void Awake()
    {
        ActiveStateManager = this;
    }
    void Start()
    {
        // Only enables the component here; it never disables it on a client.
        if (!Network.isClient) enabled = true;
    }
    void FixedUpdate()
    {
        if (Level.ActiveLevel != null && Master.GameState == eGameState.PLAYING && !Master.Paused)
        {
            SetAircraft(Level.ActiveLevel.ActiveAircraft.transform.position, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles, Level.ActiveLevel.ActiveAircraft.Velocita, Level.ActiveLevel.ActiveAircraft.Altitude, Level.ActiveLevel.IflolsState, Level.ActiveLevel.ILSState, Level.ActiveLevel.ActiveAircraft.Vertical, Level.ActiveLevel.ActiveAircraft.FuelLeft);
            // When there is no radar waypoint, the last target position and angles are kept.
            if (Level.ActiveLevel.RadarCurrentWaypoint != null) SetTarget(Level.ActiveLevel.RadarCurrentWaypoint.transform.position, Level.ActiveLevel.RadarCurrentWaypoint.transform.eulerAngles);
        }
    }

    /// <summary>
    /// Repeats the FixedUpdate copy every 0.1 seconds of scaled time, but reads the waypoint
    /// without a null check.
    /// </summary>
    IEnumerator StateUpdate()
    {
        while (true)
        {
            if (Level.ActiveLevel != null && Master.GameState == eGameState.PLAYING && !Master.Paused)
            {
                SetAircraft(Level.ActiveLevel.ActiveAircraft.transform.position, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles, Level.ActiveLevel.ActiveAircraft.Velocita, Level.ActiveLevel.ActiveAircraft.Altitude, Level.ActiveLevel.IflolsState, Level.ActiveLevel.ILSState, Level.ActiveLevel.ActiveAircraft.Vertical, Level.ActiveLevel.ActiveAircraft.FuelLeft);
                SetTarget(Level.ActiveLevel.RadarCurrentWaypoint.transform.position, Level.ActiveLevel.RadarCurrentWaypoint.transform.eulerAngles);
            }
                yield return new WaitForSeconds(0.1f);
        }
    }
    [RPC]
    public void SetAircraft(Vector3 position, Vector3 eulerangles, float speed, float altitude, int iflolsState, int ilsState, bool vertical, float fuelLeft)
    {
        AircraftPosition = position;
        AircraftEulerAngles = eulerangles;
        IflolsState = iflolsState;
        ILSState = ilsState;
        Speed = speed;
        Altitude = altitude;
        Vertical = vertical;
        FuelLeft = fuelLeft;

        // Only the server forwards; a client running this RPC fails the isServer test, so it does
        // not send it on again.
        if (Network.isServer && Master.RemoteControlled) GetComponent<NetworkView>().RPC("SetAircraft", RPCMode.Others, position, eulerangles, speed, altitude, iflolsState, ilsState, vertical, fuelLeft);
    }
    [RPC]
    public void SetTarget(Vector3 position, Vector3 eulerangles)
    {
        TargetPosition = position;
        TargetEulerAngles = eulerangles;

         if (Network.isServer && Master.RemoteControlled) GetComponent<NetworkView>().RPC("SetTarget", RPCMode.Others, position, eulerangles);
    }
    [RPC]
    public void SetTargetName(string targetName)
    {
        TargetName = targetName;
        // The name is forwarded first, so each peer updates its own label when its copy of the RPC
        // runs.
        if (Network.isServer && Master.RemoteControlled) GetComponent<NetworkView>().RPC("SetTargetName", RPCMode.Others, TargetName);
        GameObject go = GameObject.Find("LabelTarget");
        if (go != null)
        {
            // When the object has both components, only the GUIText is set.
            if (go.GetComponent<GUIText>() != null) go.GetComponent<GUIText>().text = TargetName;
            else if (go.GetComponent<TextMesh>() != null) go.GetComponent<TextMesh>().text = TargetName;
        }
        
    }


}
