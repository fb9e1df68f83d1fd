/*
 * Sets up a tutorial level where the player, in an F18, is guided by a fixed series of steps to a
 * waypoint named KJFK, ending with a LevelStep_LandingAirbase step. Awake builds an object-less
 * scenario, sets map and start coordinates, runs the base Awake, then loads world and terrain and
 * places the aircraft. After that it registers the KJFK waypoint and queues the steps in order.
 * InstantiateControls saves the landing-path flag in prevLandingPathValue before forcing it on,
 * and OnDisable restores it. FixedUpdate ends the current step only when the aircraft has landed
 * at KJFK, and counts that in PlayerPrefs.
 */
using System;
using UnityEngine;
using Rewired;

public class Level_Tutorial05 : Level
{
    /// <summary>
    /// The landing-path flag as it was before InstantiateControls forced it on; OnDisable writes it
    /// back.
    /// </summary>
    bool prevLandingPathValue;

    protected override void LoadWeatherSet()
    {
        const string weatherSetResource = "WeatherSets/DAY";

        // Calm weather: no wind, fog, storm or rain, with clouds at 0.4 and cloud height at 0.7.
        SettingsWind = 0f;
        SettingsWindDirection = 0f;
        SettingsClouds = 0.4f;
        SettingsFog = 0f;
        SettingsCloudsHeight = 0.7f;
        SettingsStorm = false;
        SettingsRain = false;

        UnityEngine.Object.Instantiate(Resources.Load(weatherSetResource));
    }

    public override void StartMission()
    {
        // Enabled before base.StartMission, and LandingPathDraw.instance is used right after it.
        Master.LandingPathEnabled = true;
        base.StartMission();
        LandingPathDraw.instance.maxDistance = 30000;
        LandingPathDraw.instance.DisableAutoControls();
    }

    protected override void InstantiateControls()
    {
        // Full control mode, unlike Tutorial04, where both modes are off.
        ControlModeFull = true;
        ControlModeSimulation = false;
        prevLandingPathValue = Master.LandingPathEnabled;
        Master.LandingPathEnabled = true;

        base.InstantiateControls();

        // These lookups come after base.InstantiateControls because they use the GUI it builds.
        GUIControls.GetComponentInChildren<GUISlidePanelControls>().ControlsDisabled = true;
        Gui.GetComponent<GUIManager>().BtnView.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        Master.LandingPathEnabled = prevLandingPathValue;
    }

    public override void InitMission()
    {
        base.InitMission();
        Gui.GetComponentInChildren<GUIRadarButton>().ControlsDisabled = true;
        // The flag is forced on again after the base init, so anything the base init changes is
        // overwritten.
        Master.LandingPathEnabled = true;
    }

    protected override void Awake()
    {
        Master.CameraView = 0;
        Master.Aircraft = "F18";
        // The weapon set depends on the aircraft assigned just above.
        Master.Weaponset = MngAircraftLevel.Get(Master.Aircraft).MinWeaponSets.MixSet;

        // Map origin and start point are the same (40.755, -74.1), and no scenario objects are
        // added here.
        Master.CurrentMngScenario = new MngScenario()
        {
            ID = "03",
            Name = Localization.Get("tutorial05"),
            Date = new System.DateTime(2014, 1, 1),
            Username = "Cyvavan",
            MissionStart = string.Empty,
            Latitude = 40.755f,
            Longitude = -74.1f,
            MissionStartLatitude = 40.755f,
            MissionStartLongitude = -74.1f,
            MissionStartAngle = 120f
        };

        // With nothing added to ScenarioObjects in this method, this loop adds no elements. The
        // waypoint comes from SetWaypoint further down instead.
        foreach (MngScenarioObject mngObject in Master.CurrentMngScenario.ScenarioObjects)
        {
            if (string.IsNullOrEmpty(mngObject.ResourceName))
                continue;
            World_element element = new World_element();
            element.Id = mngObject.ID;
            element.Latitude = mngObject.Latitude;
            element.Longitude = mngObject.Longitude;
            element.ResourceName = mngObject.ResourceName;
            element.IsWaypoint = mngObject.IsWaypoint;
            switch (mngObject.Name)
            {
                case "F18":
                case "F16":
                case "M29":
                case "CHP":
                    element.IsAir = true;
                    break;
            }
            RNavigator.ActiveNavigator.Elements.Add(element);
        }

        MapStartLatitude = Master.CurrentMngScenario.Latitude;
        MapStartLongitude = Master.CurrentMngScenario.Longitude;

        StartLatitude = Master.CurrentMngScenario.MissionStartLatitude;
        StartLongitude = Master.CurrentMngScenario.MissionStartLongitude;

        // Unlike Tutorial04, the scenario angle of 120 is kept.
        StartRotationY = Master.CurrentMngScenario.MissionStartAngle;

        // Called after the start fields are set; the terrain loading and aircraft placement below
        // follow it.
        base.Awake();

        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadWorld(MapStartLatitude, MapStartLongitude);
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadTerrains(StartLatitude, StartLongitude);

        Vector3 startPosition = RNavigator.ActiveNavigator.WorldPositionFromCoords(StartLatitude, StartLongitude);
        Debug.Log(startPosition);
        // Only x and z come from the converted position; the height comes from StartY.
        StartX = startPosition.x;
        StartZ = startPosition.z;
        ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));

        Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(false);

        // Registered after base.Awake and the world load, with the same ID that every step and the
        // landing check in FixedUpdate use.
        RNavigator.ActiveNavigator.SetWaypoint("KJFK", 40.6437f, -73.7822f);

        // Steps are appended in the order the tutorial runs them.
        LevelStep_Message step_1b = new LevelStep_Message();
        step_1b.TargetName = "KJFK";
        step_1b.MessageDuration = 10;
        step_1b.Message = Localization.Get("msg_tutorial5a");
        Steps.Add(step_1b);

        LevelStep_Message step_1c = new LevelStep_Message();
        step_1c.TargetName = "KJFK";
        step_1c.MessageDuration = 10;
        step_1c.MessageDelay = 2f;
        step_1c.Message = Localization.Get("msg_tutorial5b");
        Steps.Add(step_1c);

        LevelStep_FollowRadar step_2 = new LevelStep_FollowRadar();
        step_2.TargetName = "KJFK";
        step_2.MessageDelay = 2f;
        step_2.MessageDuration = 10;
        step_2.Message = Localization.Get("msg_tutorial5c");
        step_2.AudioClipName = "flyairbase";
        Steps.Add(step_2);

        LevelStep_FlyTo step_3 = new LevelStep_FlyTo();
        step_3.TargetName = "KJFK";
        step_3.MessageDuration = 0;
        step_3.Message = Localization.Get("msg_tutorial5d");
        // 18000 for the airbase, against 12000 for the carrier in Tutorial04.
        step_3.Distance = 18000;
        Steps.Add(step_3);

        LevelStep_ThrottleLow step_4 = new LevelStep_ThrottleLow();
        step_4.TargetName = "KJFK";
        step_4.MessageDelay = 2;
        step_4.MessageDuration = 0;
        step_4.Message = Localization.Get("msg_tutorial5e");
        Steps.Add(step_4);

        LevelStep_GearDown step_5 = new LevelStep_GearDown();
        step_5.TargetName = "KJFK";
        step_5.MessageDelay = 2;
        step_5.MessageDuration = 0;
        step_5.Message = Localization.Get("msg_tutorial5f");
        Steps.Add(step_5);

        LevelStep_FlapsDown step_6 = new LevelStep_FlapsDown();
        step_6.TargetName = "KJFK";
        step_6.MessageDelay = 2f;
        step_6.MessageDuration = 0;
        step_6.Message = Localization.Get("msg_tutorial5g");
        Steps.Add(step_6);

        LevelStep_SpeedDown step_7 = new LevelStep_SpeedDown();
        step_7.TargetName = "KJFK";
        step_7.MessageDelay = 2;
        step_7.MessageDuration = 10;
        step_7.Message = Localization.Get("msg_tutorial5h");
        Steps.Add(step_7);

        LevelStep_Message step_6b = new LevelStep_Message();
        step_6b.TargetName = "KJFK";
        step_6b.MessageDelay = 2;
        step_6b.MessageDuration = 10;
        step_6b.Message = Localization.Get("msg_tutorial5i");
        Steps.Add(step_6b);

        LevelStep_LandingAirbase step_9 = new LevelStep_LandingAirbase();
        step_9.TargetName = "KJFK";
        step_9.MessageDelay = 2;
        step_9.MessageDuration = 10;
        step_9.Message = Localization.Get("msg_tutorial5l");
        step_9.AudioClipName = "landairbase";
        Steps.Add(step_9);
    }

    public override void Win()
    {
        // The completion flag is written before base.Win.
        PlayerPrefs.SetInt("MissionCompleted05", 1);

        base.Win();
    }

    public override void TargetDestroyed(GameObject targetGo)
    {
        base.TargetDestroyed(targetGo);
        // After the base handling, the destroyed object is also removed from the navigator
        // elements.
        RNavigator.ActiveNavigator.RemoveElement(targetGo);
    }

    public override void ShowWinSummary()
    {
        base.ShowWinSummary();

        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        // Only the win panel shows the Next button.
        endPanel.BtnNext.SetActive(true);
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial5OK");
        // The event ID is the level ID plus "_Win"; the fail path uses "_Fail".
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingWin", GetCurrentGALevelID() + "_Win");
    }

    public override void ShowGameOverSummary()
    {
        base.ShowGameOverSummary();

        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial5KO");
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingFail", GetCurrentGALevelID() + "_Fail");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // The step ends only if the aircraft is in one of the two states and AtterratoIn is
        // "KJFK". The first success stores 1, because PlayerPrefs.GetInt returns 0 for a missing
        // key. Clearing CurrentStep then stops any further counting.
        if (CurrentStep != null)
            if (ActiveAircraft.Stato == eAereoState.ATTERRATOBASE || ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR)
                if (ActiveAircraft.AtterratoIn == "KJFK")
                {
                    PlayerPrefs.SetInt("LANDAIRBASE", PlayerPrefs.GetInt("LANDAIRBASE") + 1);
                    CurrentStep = null;
                }
    }

}
