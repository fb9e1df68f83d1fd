using System;
using System.Collections.Generic;

/// <summary>
/// A mission scenario: its map centre, the aircraft's start point and heading, its difficulty and
/// the objects placed in it.
/// </summary>
public class MngScenario
{
    static readonly string[] difficultLevelNames = { "Easy", "Medium", "Hard" };

    public string ID;
    public string Name;
    public string Username;
    /// <summary>
    /// Where the aircraft starts: "CAR" on the carrier, empty in the air.
    /// </summary>
    public string MissionStart;
    public DateTime Date;
    public float Latitude;
    public float Longitude;
    public float MissionStartLatitude;
    public float MissionStartLongitude;
    public float MissionStartAngle;
    /// <summary>
    /// 0 easy, 1 medium, 2 hard: the index into Master.SoglieLivelliDifficolta.
    /// </summary>
    public int DifficultLevel;
    public float Difficulty;
    public List<MngScenarioObject> ScenarioObjects;

    public MngScenario()
    {
        ScenarioObjects = new List<MngScenarioObject>();
    }

    /// <summary>
    /// The name of the scenario's difficulty level: "Easy", "Medium" or "Hard".
    /// </summary>
    public static string GetDifficultLevel(ref MngScenario scenario)
    {
        return difficultLevelNames[scenario.DifficultLevel];
    }
}
