/*
 * Sets up a daytime carrier take-off tutorial. Awake fills Master with a fixed aircraft, weapon
 * set and one-object scenario, then copies that scenario into the navigator. It then runs
 * base.Awake, loads terrain and queues ten LevelStep objects, indexed in the order they are added.
 * InstantiateControls and InitMission lock the slide panel, the view button and the radar button,
 * and SetStep shows the view button again once the tutorial reaches the view-switching step. The
 * player's landing-path setting is saved before being switched off and is put back in OnDisable,
 * while Win and the two summary methods record completion and fill the end panel.
 */
using UnityEngine;
using System;

/// <summary>
/// Livello Tutorial
/// </summary>
public class Level_Tutorial01 : Level
{
    /// <summary>
    /// Holds Master.LandingPathEnabled as it was before InstantiateControls turned it off, so
    /// OnDisable can write it back; if InstantiateControls never ran, OnDisable writes the field's
    /// default, false.
    /// </summary>
    bool prevLandingPathValue;
  
    public Level_Tutorial01()
    {
       
    }

    /// <summary>
    /// Fixes a calm, clear day with no wind, fog, storm or rain, and light cloud at 0.4 with height
    /// 0.7; all Settings values are assigned before the DAY weather object is instantiated from
    /// Resources.
    /// </summary>
    protected override void LoadWeatherSet()
    {
        string weatherSet = "WeatherSets/DAY";

        SettingsWind = 0f;
        SettingsWindDirection = 0;
        SettingsClouds = 0.4f;
        SettingsFog = 0f;
        SettingsCloudsHeight = 0.7f;

        SettingsStorm = false;
        SettingsRain = false;

        GameObject.Instantiate(Resources.Load(weatherSet));
    }

    protected override void InstantiateControls()
    {
        // Both control-mode flags are cleared before base.InstantiateControls() builds the
        // controls.
        ControlModeFull = false;
        ControlModeSimulation = false;

        // The setting is read before the next line overwrites it; in the other order OnDisable
        // would restore false instead of the player's choice.
        prevLandingPathValue = Master.LandingPathEnabled;
        Master.LandingPathEnabled = false;

        base.InstantiateControls();
        // The slide panel stays locked for the whole tutorial, because nothing in this class
        // re-enables it.
        GUIControls.GetComponentInChildren<GUISlidePanelControls>().ControlsDisabled = true;

        // Hidden until SetStep reaches index 8, the SwitchView step.
        Gui.GetComponent<GUIManager>().BtnView.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Undoes the change made in InstantiateControls whenever this level component is disabled.
        Master.LandingPathEnabled = prevLandingPathValue;
    }

    public override void InitMission()
    {
        base.InitMission();
        // The radar button stays disabled for the whole level, because no step here turns it back
        // on.
        Gui.GetComponentInChildren<GUIRadarButton>().ControlsDisabled = true;
    }

    protected override void Awake()
    {
        // Camera view 0 and the F18 are forced first, because the weapon-set lookup below uses
        // Master.Aircraft as its key.
        Master.CameraView = 0;

        Master.Aircraft = "F18";

        Master.Weaponset = MngAircraftLevel.Get(Master.Aircraft).MinWeaponSets.MixSet;

        // The scenario is built in code: MissionStart names the single friendly object, CAR, which
        // sits at the mission start coordinates.
        MngScenario mngScenario = new MngScenario();
        mngScenario.ID = "01";
        mngScenario.Name = Localization.Get("tutorial01");
        mngScenario.Date = new DateTime(2014, 1, 1);
        mngScenario.Username = "Cyvavan";
        mngScenario.MissionStart = "CAR";
        mngScenario.Latitude = 30.1f;
        mngScenario.Longitude = -86.6f;
        mngScenario.MissionStartLatitude = 30.1f;
        mngScenario.MissionStartLongitude = -86.6f;

        MngScenarioObject carrierObject = new MngScenarioObject();
        carrierObject.Latitude = 30.1f;
        carrierObject.Longitude = -86.6f;
        carrierObject.ID = "CAR";
        carrierObject.Name = "CAR";
        carrierObject.ResourceName = "CAR";
        carrierObject.IsEnemy = false;
        mngScenario.ScenarioObjects.Add(carrierObject);

        Master.CurrentMngScenario = mngScenario;

        // Each scenario object with a ResourceName is copied into the navigator as a
        // World_element, and objects whose ResourceName is null or empty are skipped. Only the
        // names F18, F16, M29 and CHP set IsAir, so the CAR object is added with IsAir left unset.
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

        // In this scenario the map centre and the aircraft start take the same coordinates, 30.1 /
        // -86.6.
        MapStartLatitude = Master.CurrentMngScenario.Latitude;
        MapStartLongitude = Master.CurrentMngScenario.Longitude;

        StartLatitude = Master.CurrentMngScenario.MissionStartLatitude;
        StartLongitude = Master.CurrentMngScenario.MissionStartLongitude;
        StartRotationY = Master.CurrentMngScenario.MissionStartAngle;
        // The fixed start values (StartY 20000, throttle 0.8, speed 200, gear up) apply only when
        // MissionStart is empty; with MissionStart set to "CAR" above, this block is passed over.
        if (Master.CurrentMngScenario.MissionStart == String.Empty)
        {
            StartX = 0;
            StartZ = 0;
            StartY = 20000;
            StartPotenza = 0.8F;
            StartSpeed = 200.0F;
            StartCarrello = eGearState.UP;
        }

        // base.Awake() is called only after Master, the navigator elements and the start fields
        // have been filled in.
        base.Awake();

        // Each call looks up the Terrains object again; the world is loaded around the map start
        // and the terrain around the aircraft start.
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadWorld(MapStartLatitude, MapStartLongitude);
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadTerrains(StartLatitude, StartLongitude);

        Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(false);

        // The KVPS waypoint is registered here, before the steps that name it as their target are
        // built.
        RNavigator.ActiveNavigator.SetWaypoint("KVPS", 30.483222f, -86.526044f);

        // Steps take indices 0 to 9 in the order they are added. SetStep's case 8 relies on
        // SwitchView staying the ninth entry, so inserting or removing a step above it changes
        // which step shows the view button.
        LevelStep_TakeOffCarrierSetup stepTakeOffCarrier = new LevelStep_TakeOffCarrierSetup();
        stepTakeOffCarrier.TargetName = "KVPS";
        stepTakeOffCarrier.TargetGO = GameObject.Find("Carrier");
        stepTakeOffCarrier.Distance = 1000.0f;
        stepTakeOffCarrier.Message = Localization.Get("msg_tutorial1a");
        Steps.Add(stepTakeOffCarrier);

        LevelStep_ThrottleMax stepThrottleMax = new LevelStep_ThrottleMax();
        stepThrottleMax.TargetName = "KVPS";
        stepThrottleMax.TargetGO = GameObject.Find("Carrier");
        stepThrottleMax.MessageDuration = 0.0f;
        stepThrottleMax.Message = Localization.Get("msg_tutorial1b");
        stepThrottleMax.AudioClipName = "takeoffcarrier";
        Steps.Add(stepThrottleMax);

        LevelStep_Launch stepLaunch = new LevelStep_Launch();
        stepLaunch.TargetName = "KVPS";
        stepLaunch.TargetGO = GameObject.Find("Carrier");
        stepLaunch.Distance = 500.0f;
        stepLaunch.MessageDelay = 2.0f;
        stepLaunch.MessageDuration = 0.0f;
        stepLaunch.Message = Localization.Get("msg_tutorial1c");
        Steps.Add(stepLaunch);

        LevelStep_GearUp stepGearUp = new LevelStep_GearUp();
        stepGearUp.TargetName = "KVPS";
        stepGearUp.MessageDelay = 2.0f;
        stepGearUp.MessageDuration = 0.0f;
        stepGearUp.TargetGO = GameObject.Find("Carrier");
        stepGearUp.Message = Localization.Get("msg_tutorial1d");
        Steps.Add(stepGearUp);

        LevelStep_FollowRadar stepFollowRadar1 = new LevelStep_FollowRadar();
        stepFollowRadar1.TargetName = "KVPS";
        stepFollowRadar1.MessageDelay = 2.0f;
        stepFollowRadar1.MessageDuration = 10.0f;
        stepFollowRadar1.Message = Localization.Get("msg_tutorial1e");
        stepFollowRadar1.AudioClipName = "flyairbase";
        Steps.Add(stepFollowRadar1);

        LevelStep_FollowRadar stepFollowRadar2 = new LevelStep_FollowRadar();
        stepFollowRadar2.TargetName = "KVPS";
        stepFollowRadar2.MessageDelay = 2.0f;
        stepFollowRadar2.MessageDuration = 10.0f;
        stepFollowRadar2.Message = Localization.Get("msg_tutorial1f");
        Steps.Add(stepFollowRadar2);

        LevelStep_ShowSpeed stepShowSpeed = new LevelStep_ShowSpeed();
        stepShowSpeed.TargetName = "KVPS";
        stepShowSpeed.MessageDelay = 2.0f;
        stepShowSpeed.MessageDuration = 10.0f;
        stepShowSpeed.Message = Localization.Get("msg_tutorial1g");
        Steps.Add(stepShowSpeed);

        LevelStep_ShowAltitude stepShowAltitude = new LevelStep_ShowAltitude();
        stepShowAltitude.TargetName = "KVPS";
        stepShowAltitude.MessageDelay = 2.0f;
        stepShowAltitude.MessageDuration = 10.0f;
        stepShowAltitude.Message = Localization.Get("msg_tutorial1h");
        Steps.Add(stepShowAltitude);

        LevelStep_SwitchView stepSwitchView = new LevelStep_SwitchView();
        stepSwitchView.TargetName = "KVPS";
        stepSwitchView.MessageDelay = 2.0f;
        stepSwitchView.MessageDuration = 0.0f;
        stepSwitchView.Message = Localization.Get("msg_tutorial1i");
        Steps.Add(stepSwitchView);

        LevelStep_FlyTo stepFlyTo = new LevelStep_FlyTo();
        stepFlyTo.TargetName = "KVPS";
        stepFlyTo.Distance = 5000.0f;
        stepFlyTo.MessageDelay = 2.0f;
        stepFlyTo.MessageDuration = 15.0f;
        stepFlyTo.Message = Localization.Get("msg_tutorial1l");
        Steps.Add(stepFlyTo);
    }

    /// <summary>
    /// After the base handling, the destroyed object's element is removed from the active
    /// navigator.
    /// </summary>
    public override void TargetDestroyed(GameObject targetGo)
    {
        base.TargetDestroyed(targetGo);
        
        RNavigator.ActiveNavigator.RemoveElement(targetGo);
    }

    public override void SetStep(int StepIndex)
    {
        base.SetStep(StepIndex);
        switch (StepIndex)
        {

            // Index 8 is the SwitchView step, so the view button hidden in InstantiateControls
            // appears exactly when that step begins.
            case 8:
            	Gui.GetComponent<GUIManager>().BtnView.gameObject.SetActive(true);
            	break;
        }
    }

    public override void Win()
    {

        // Marks this tutorial as completed under MissionCompleted01 before the base win handling;
        // this class only ever writes 1 to that key.
        PlayerPrefs.SetInt("MissionCompleted01", 1);
        base.Win();
    }

    public override void ShowWinSummary()
    {
        // The end panel is filled only after the base summary has run; unlike the failure path,
        // the win path also activates BtnNext.
        base.ShowWinSummary();
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.BtnNext.SetActive(true);
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial1OK");
        // The analytics label is the current level ID with "_Win" appended; the failure path
        // appends "_Fail".
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingWin", Level.GetCurrentGALevelID() + "_Win", null);
    }

    public override void ShowGameOverSummary()
    {
        // Uses the same end panel as the win case, but without BtnNext and with the failure
        // message.
        base.ShowGameOverSummary();
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial1KO");

        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingFail", Level.GetCurrentGALevelID() + "_Fail", null);
    }
}
