/*
 * Sets up a daytime landing tutorial. Awake starts an F18 at 40.755 / -74.10 with heading 120,
 * turns those coordinates into a world position after terrain loads, moves the aircraft there and
 * queues eight steps that end with a landing at KJFK. Landing-path display is switched on in
 * InstantiateControls and again in StartMission, where its range is set to 30000 and its automatic
 * controls are disabled; OnDisable restores the saved setting. FixedUpdate watches for a landing
 * at KJFK, counts it in PlayerPrefs and clears CurrentStep. Win and the summary methods record
 * completion and fill the end panel.
 */
using UnityEngine;
using System;

/// <summary>
/// Livello Tutorial
/// </summary>
public class Level_Tutorial03 : Level
{   
    /// <summary>
    /// Holds the landing-path setting from before InstantiateControls, so that OnDisable can
    /// restore it.
    /// </summary>
    bool prevLandingPathValue;

    public Level_Tutorial03()
    {
      
    }

    /// <summary>
    /// The same day setup as the other tutorials, with lighter cloud at 0.2.
    /// </summary>
    protected override void LoadWeatherSet()
    {
        string weatherSet = "WeatherSets/DAY";

        SettingsWind = 0f;
        SettingsWindDirection = 0;
        SettingsClouds = 0.2f;
        SettingsFog = 0f;
        SettingsCloudsHeight = 0.7f;

        SettingsStorm = false;
        SettingsRain = false;

        GameObject.Instantiate(Resources.Load(weatherSet));
    }

    public override void StartMission()
    {
        // The landing path is enabled before base.StartMission(), and LandingPathDraw.instance is
        // changed only after that call; the range of 30000 and the disabled auto controls are
        // applied on every mission start.
        Master.LandingPathEnabled = true;
        base.StartMission();
        LandingPathDraw.instance.maxDistance = 30000;
        LandingPathDraw.instance.DisableAutoControls();
    }

    protected override void InstantiateControls()
    {
        ControlModeFull = false;
        ControlModeSimulation = false;
        
        // The setting is read before it is set to true, so OnDisable can restore the player's
        // choice.
        prevLandingPathValue = Master.LandingPathEnabled;
        Master.LandingPathEnabled = true;

        base.InstantiateControls();
        // The slide panel and view button stay locked for the whole level, because nothing in this
        // class re-enables them.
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
        // The radar button is disabled after the base mission setup and stays disabled.
        Gui.GetComponentInChildren<GUIRadarButton>().ControlsDisabled = true;
    }

    protected override void Awake()
    {
        Master.CameraView = 0;

        Master.Aircraft = "F18";

        // The weapon set is looked up by the aircraft name assigned just above.
        Master.Weaponset = MngAircraftLevel.Get(Master.Aircraft).MinWeaponSets.MixSet;

        MngScenario mngScenario = new MngScenario();
        mngScenario.ID = "03";
        mngScenario.Name = Localization.Get("tutorial03");
        mngScenario.Date = new DateTime(2014, 1, 1);
        mngScenario.Username = "Cyvavan";
        mngScenario.MissionStart = string.Empty;
        mngScenario.Latitude = 40.755f; 
        mngScenario.Longitude = -74.10f;
        mngScenario.MissionStartLatitude = 40.755f;
        mngScenario.MissionStartLongitude = -74.10f;
        // The 120 becomes StartRotationY below.
        mngScenario.MissionStartAngle = 120;

        // No scenario objects are added here, so the loop copies only entries the new MngScenario
        // already holds.
        Master.CurrentMngScenario = mngScenario;

        foreach (MngScenarioObject mngObject in Master.CurrentMngScenario.ScenarioObjects)
        {
            if (!String.IsNullOrEmpty(mngObject.ResourceName))
            {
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
        }

        MapStartLatitude = Master.CurrentMngScenario.Latitude;
        MapStartLongitude = Master.CurrentMngScenario.Longitude;

        StartLatitude = Master.CurrentMngScenario.MissionStartLatitude;
        StartLongitude = Master.CurrentMngScenario.MissionStartLongitude;
        StartRotationY = Master.CurrentMngScenario.MissionStartAngle;

        // base.Awake() is called only after the start coordinates and rotation have been filled
        // in.
        base.Awake();

        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadWorld(MapStartLatitude, MapStartLongitude);
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadTerrains(StartLatitude, StartLongitude);

        //vengono recuperate le coordinate del punto centrale della mappa
        Vector3 startPosition = RNavigator.ActiveNavigator.WorldPositionFromCoords(StartLatitude, StartLongitude);
        Debug.Log(startPosition);
        // X and Z come from the navigator's conversion of the start coordinates, made after
        // LoadTerrains; StartY keeps its current value, and the aircraft is moved to the combined
        // position.
        StartX = startPosition.x;
        StartZ = startPosition.z;

        ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));

        // The map button is hidden for the whole level.
        Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(false);

        // Every step targets KJFK, and FixedUpdate compares the landing place with the same
        // string.
        RNavigator.ActiveNavigator.SetWaypoint("KJFK", 40.643700f, -73.782200f);

        LevelStep_Message stepWelcome = new LevelStep_Message();
        stepWelcome.TargetName = "KJFK";
        stepWelcome.MessageDuration = 10.0f;
        stepWelcome.Message = Localization.Get("msg_tutorial3a");
        Steps.Add(stepWelcome);

        LevelStep_FollowRadar stepMap = new LevelStep_FollowRadar();
        stepMap.TargetName = "KJFK";
        stepMap.MessageDelay = 2.0f;
        stepMap.MessageDuration = 10.0f;
        stepMap.Message = Localization.Get("msg_tutorial3b");
        stepMap.AudioClipName = "flyairbase";
        Steps.Add(stepMap);
        
        LevelStep_FlyTo stepFlyTo = new LevelStep_FlyTo();
        stepFlyTo.TargetName = "KJFK";
        stepFlyTo.MessageDuration = 0.0f;
        stepFlyTo.Message = Localization.Get("msg_tutorial3c");
        stepFlyTo.Distance = 16000.0f;
        Steps.Add(stepFlyTo);

        LevelStep_ThrottleLow stepThrottleLow = new LevelStep_ThrottleLow();
        stepThrottleLow.TargetName = "KJFK";
        stepThrottleLow.MessageDelay = 2.0f;
        stepThrottleLow.MessageDuration = 0.0f;
        stepThrottleLow.Message = Localization.Get("msg_tutorial3d");
        Steps.Add(stepThrottleLow);

        LevelStep_GearDown stepGearDown = new LevelStep_GearDown();
        stepGearDown.TargetName = "KJFK";
        stepGearDown.MessageDelay = 2.0f;
        stepGearDown.MessageDuration = 0.0f;
        stepGearDown.Message = Localization.Get("msg_tutorial3e");
        Steps.Add(stepGearDown);

        LevelStep_Message stepFlaps = new LevelStep_Message();
        stepFlaps.TargetName = "KJFK";
        stepFlaps.MessageDelay = 2.0f;
        stepFlaps.MessageDuration = 10.0f;
        stepFlaps.Message = Localization.Get("msg_tutorial3f");
        Steps.Add(stepFlaps);

        LevelStep_Message stepSpeed = new LevelStep_Message();
        stepSpeed.TargetName = "KJFK";
        stepSpeed.MessageDelay = 2.0f;
        stepSpeed.MessageDuration = 10.0f;
        stepSpeed.Message = Localization.Get("msg_tutorial3g");
        Steps.Add(stepSpeed);

        // This is the last step; FixedUpdate also watches for the landing at KJFK while any step
        // is current.
        LevelStep_LandingAirbase stepLandingAirBase = new LevelStep_LandingAirbase();
        stepLandingAirBase.TargetName = "KJFK";
        stepLandingAirBase.MessageDelay = 2.0f;
        stepLandingAirBase.MessageDuration = 10.0f;
        stepLandingAirBase.Message = Localization.Get("msg_tutorial3h");
        stepLandingAirBase.AudioClipName = "landairbase";
        Steps.Add(stepLandingAirBase);
    }

    public override void Win()
    {

        // Stores completion under MissionCompleted03 before the base win handling.
        PlayerPrefs.SetInt("MissionCompleted03", 1);
        base.Win();
    }

    public override void TargetDestroyed(GameObject targetGo)
    {
        base.TargetDestroyed(targetGo);
        // After the base handling, the destroyed object is removed from the active navigator.
        RNavigator.ActiveNavigator.RemoveElement(targetGo);
    }

    public override void ShowWinSummary()
    {
        // Activates BtnNext only on the win path, then shows the success text and logs "_Win".
        base.ShowWinSummary();
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.BtnNext.SetActive(true);
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial3OK");
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingWin", Level.GetCurrentGALevelID() + "_Win", null);
    }

    public override void ShowGameOverSummary()
    {
        // The failure panel has no BtnNext, shows the failure text and logs "_Fail".
        base.ShowGameOverSummary();
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial3KO");
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingFail", Level.GetCurrentGALevelID() + "_Fail", null);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // While a step is current and the aircraft reports ATTERRATOBASE or ATTERRATOHANGAR at
        // KJFK, the LANDAIRBASE counter rises by one and CurrentStep is cleared. The counter reads
        // as 0 if it was never set, so a first landing stores 1. The null check then stops further
        // increments on later physics ticks.
        if (CurrentStep != null)
        {
            if (ActiveAircraft.Stato == eAereoState.ATTERRATOBASE ||
                ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR)
            {
                // A landing state at any other place name leaves the current step running.
                if (ActiveAircraft.AtterratoIn == "KJFK")
                {
                    PlayerPrefs.SetInt("LANDAIRBASE", PlayerPrefs.GetInt("LANDAIRBASE", 0) + 1);
                    CurrentStep = null;
                }
            }
        }
    }
}
