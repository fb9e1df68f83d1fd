using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The route on the in-game map, drawn by its LineRenderer under Map1: from the aircraft through
/// the scenario's waypoints and main targets, in order. It is drawn in Start; the map screen and
/// RNavigator, after it reloads the world under the map, send Start again.
/// </summary>
public class MapLines : MonoBehaviour
{
    void Start()
    {
        MapManager map = MapManager.ActiveMapManager;
        List<Vector3> points = new List<Vector3>();
        points.Add(map.CalculatePosition(RNavigator.ActiveNavigator.CurrentLatitude, RNavigator.ActiveNavigator.CurrentLongitude));
        foreach (MngScenarioObject scenarioObject in Master.CurrentMngScenario.ScenarioObjects)
        {
            if (scenarioObject.IsWaypoint || scenarioObject.IsMainTarget)
            {
                points.Add(map.CalculatePosition(scenarioObject.Latitude, scenarioObject.Longitude));
            }
        }

        // In local space, so the lines move with the map.
        LineRenderer line = GetComponent<LineRenderer>();
        line.useWorldSpace = false;
        line.positionCount = points.Count;
        for (int i = 0; i < points.Count; i++)
        {
            line.SetPosition(i, transform.InverseTransformPoint(points[i]));
        }
    }
}
