/*
 * Sets up a tutorial level where the player, in an F18, follows a fixed series of guided steps
 * toward a friendly waypoint named CAR, ending with a LevelStep_LandingCarrier step. Awake builds
 * a one-object scenario and copies its objects into the active navigator's element list. It then
 * sets map and start coordinates, runs the base Awake, loads world and terrain, places the
 * aircraft and queues the steps. InstantiateControls saves the landing-path flag before forcing it
 * on, and OnDisable writes it back through prevLandingPathValue. FixedUpdate ends the current step
 * once the aircraft reaches either of two states and bumps a PlayerPrefs counter; the win and fail
 * summaries set the debrief text and send analytics.
 */
using System;
using UnityEngine;
using Rewired;

public class Level_Tutorial04 : Level
{
    /// <summary>
    /// The landing-path flag as it was before InstantiateControls forced it on; OnDisable restores
    /// it, so its value only means something once InstantiateControls has run.
    /// </summary>
    bool prevLandingPathValue;

    protected override void LoadWeatherSet()
    {
        const string weatherSetResource = "WeatherSets/DAY";

        // Calm weather: no wind, fog, storm or rain, with clouds at 0.4 and cloud height at 0.7.
        // These are set before the weather set object is instantiated below.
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
        // Enabled before base.StartMission so the base start sees the path on;
        // LandingPathDraw.instance is then expected to exist for the two lines after.
        Master.LandingPathEnabled = true;
        base.StartMission();
        LandingPathDraw.instance.maxDistance = 30000;
        LandingPathDraw.instance.DisableAutoControls();
    }

    protected override void InstantiateControls()
    {
        // Both modes are switched off before the base builds the controls; Tutorial05 sets
        // ControlModeFull to true instead.
        ControlModeFull = false;
        ControlModeSimulation = false;
        prevLandingPathValue = Master.LandingPathEnabled;
        Master.LandingPathEnabled = true;

        base.InstantiateControls();

        // These lookups come after base.InstantiateControls because they reach into the GUI
        // objects it sets up.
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
        // The radar button is disabled only after the base init, so the base setup cannot
        // re-enable it.
        Gui.GetComponentInChildren<GUIRadarButton>().ControlsDisabled = true;
    }

    protected override void Awake()
    {
        Master.CameraView = 0;
        Master.Aircraft = "F18";
        // The weapon set is looked up from the aircraft assigned on the line above, so these two
        // lines must stay in this order.
        Master.Weaponset = MngAircraftLevel.Get(Master.Aircraft).MinWeaponSets.MixSet;

        // MngScenario
        MngScenario mngScenario = new MngScenario();
        mngScenario.ID = "04";
        mngScenario.Name = Localization.Get("tutorial04");
        mngScenario.Date = new System.DateTime(2014, 1, 1);
        mngScenario.Username = "Cyvavan";
        mngScenario.MissionStart = string.Empty;
        // Latitude and Longitude give the map origin, while the MissionStart pair gives the
        // aircraft spawn point, which is a little north-east of it.
        mngScenario.Latitude = 30.04f;
        mngScenario.Longitude = -86.6f;
        mngScenario.MissionStartLatitude = 30.07f;
        mngScenario.MissionStartLongitude = -86.43f;
        mngScenario.MissionStartAngle = 0;

        // MngScenario - CAR
        MngScenarioObject mngScenarioObject = new MngScenarioObject();
        // The only scenario object, a non-enemy waypoint with ID, Name and ResourceName all set to
        // "CAR"; every step below targets it by that name.
        mngScenarioObject.Latitude = 30.22f;
        mngScenarioObject.Longitude = -86.61f;
        mngScenarioObject.ID = "CAR";
        mngScenarioObject.Name = "CAR";
        mngScenarioObject.ResourceName = "CAR";
        mngScenarioObject.IsEnemy = false;
        mngScenarioObject.IsWaypoint = true;
        mngScenario.ScenarioObjects.Add(mngScenarioObject);

        // Stored on Master first because the loop reads the objects back from
        // Master.CurrentMngScenario.
        Master.CurrentMngScenario = mngScenario;

        foreach (MngScenarioObject mngObject in Master.CurrentMngScenario.ScenarioObjects)
        {
            // Objects without a ResourceName are skipped and never reach the navigator.
            if (string.IsNullOrEmpty(mngObject.ResourceName))
                continue;
            World_element element = new World_element();
            element.Id = mngObject.ID;
            element.Latitude = mngObject.Latitude;
            element.Longitude = mngObject.Longitude;
            element.ResourceName = mngObject.ResourceName;
            element.IsWaypoint = mngObject.IsWaypoint;
            // Only the names F18, F16, M29 and CHP mark an element as airborne. CAR is not one of
            // them, so its IsAir keeps its default.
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

        StartRotationY = Master.CurrentMngScenario.MissionStartAngle;

        // Overrides the scenario angle of 0 assigned just above, so the aircraft starts at -45.
        StartRotationY = -45f;

        // Called after the start fields are filled so the base sees them; world loading and
        // aircraft placement come after it.
        base.Awake();

        // The world loads around the map origin (30.04, -86.6), and the terrain loads around the
        // start point (30.07, -86.43).
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadWorld(MapStartLatitude, MapStartLongitude);
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadTerrains(StartLatitude, StartLongitude);

        Vector3 startPosition = RNavigator.ActiveNavigator.WorldPositionFromCoords(StartLatitude, StartLongitude);
        Debug.Log(startPosition);
        // Only x and z are taken from the converted position; the height comes from StartY.
        StartX = startPosition.x;
        StartZ = startPosition.z;
        ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));

        Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(false);

        // Steps are appended in the order the tutorial runs them.
        LevelStep_Message step_1c = new LevelStep_Message();
        step_1c.TargetName = "CAR";
        step_1c.MessageDuration = 10;
        step_1c.Message = Localization.Get("msg_tutorial4a");
        Steps.Add(step_1c);

        LevelStep_FollowRadar step_2 = new LevelStep_FollowRadar();
        step_2.TargetName = "CAR";
        step_2.MessageDelay = 2f;
        step_2.MessageDuration = 10f;
        step_2.Message = Localization.Get("msg_tutorial4b");
        step_2.AudioClipName = "flycarrier";
        Steps.Add(step_2);

        LevelStep_FlyTo step_3 = new LevelStep_FlyTo();
        step_3.TargetName = "CAR";
        step_3.MessageDuration = 0;
        // CAR is given a Distance of 12000 here, while Tutorial05 uses 18000 for its airbase.
        step_3.Distance = 12000;
        step_3.Message = Localization.Get("msg_tutorial4c");
        Steps.Add(step_3);

        LevelStep_ThrottleLow step_4 = new LevelStep_ThrottleLow();
        step_4.TargetName = "CAR";
        step_4.MessageDuration = 0;
        step_4.MessageDelay = 2;
        step_4.Message = Localization.Get("msg_tutorial4d");
        Steps.Add(step_4);

        LevelStep_GearDown step_5 = new LevelStep_GearDown();
        step_5.TargetName = "CAR";
        step_5.MessageDuration = 0;
        step_5.MessageDelay = 2;
        step_5.Message = Localization.Get("msg_tutorial4e");
        Steps.Add(step_5);

        LevelStep_Message step_5b = new LevelStep_Message();
        step_5b.TargetName = "CAR";
        step_5b.MessageDuration = 10;
        step_5b.MessageDelay = 2f;
        step_5b.Message = Localization.Get("msg_tutorial4f");
        Steps.Add(step_5b);

        LevelStep_Message step_6 = new LevelStep_Message();
        step_6.TargetName = "CAR";
        step_6.MessageDuration = 10;
        step_6.MessageDelay = 2f;
        step_6.Message = Localization.Get("msg_tutorial4g");
        Steps.Add(step_6);

        LevelStep_LandingCarrier step_7 = new LevelStep_LandingCarrier();
        step_7.TargetName = "CAR";
        step_7.MessageDelay = 2;
        step_7.MessageDuration = 10;
        step_7.Message = Localization.Get("msg_tutorial4h");
        step_7.AudioClipName = "landcarrier";
        Steps.Add(step_7);
    }

    public override void SetActiveCarrier(GameObject Carrier)
    {
        // Only forwards to the base behaviour.
        base.SetActiveCarrier(Carrier);
    }

    public override void TargetDestroyed(GameObject targetGo)
    {
        base.TargetDestroyed(targetGo);
        // After the base handling, the destroyed object is also removed from the navigator's
        // elements.
        RNavigator.ActiveNavigator.RemoveElement(targetGo);
    }

    public override void Win()
    {
        // The completion flag is written before base.Win runs.
        PlayerPrefs.SetInt("MissionCompleted04", 1);

        base.Win();
    }

    public override void ShowWinSummary()
    {
        base.ShowWinSummary();

        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        // Unlike the game-over summary, the win panel also shows the Next button.
        endPanel.BtnNext.SetActive(true);
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial4OK");
        // The event ID is the current level ID plus "_Win"; the fail path uses "_Fail".
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingWin", GetCurrentGALevelID() + "_Win");
    }

    public override void ShowGameOverSummary()
    {
        base.ShowGameOverSummary();

        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial4KO");
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingFail", GetCurrentGALevelID() + "_Fail");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // The check needs a current step, so clearing it stops the counter from rising again on
        // later ticks. PlayerPrefs.GetInt returns 0 for a missing key, so the first success stores
        // 1.
        if (CurrentStep != null)
            if (ActiveAircraft.Stato == eAereoState.APPONTATO || ActiveAircraft.Stato == eAereoState.LANCIOPRONTO)
            {
                PlayerPrefs.SetInt("LANDCARRIER", PlayerPrefs.GetInt("LANDCARRIER") + 1);
                CurrentStep = null;
            }
    }

}
