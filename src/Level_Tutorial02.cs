/*
 * Sets up a daytime ground-attack tutorial. Awake gives the F18 four G45 ground weapons, builds a
 * scenario whose one enemy main target is OIL1, loads terrain and queues nine steps. The early
 * steps go through the in-game map. SetStep, SetPaused, SetResumed and FixedUpdate share
 * indexPaused so that the map is reopened and its buttons are limited again after a pause during
 * steps 2 to 4. RefreshWeapon reloads the weapon one second after AGM-45 ammo reaches zero.
 * Landing-path display is kept off and restored in OnDisable, and the win and failure methods
 * record completion and fill the end panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;

/// <summary>
/// Livello Tutorial
/// </summary>
public class Level_Tutorial02 : Level
{
    /// <summary>
    /// Holds the step index saved at the last pause, or -1 when none is pending; FixedUpdate sets
    /// it back to -1 once the map is showing again during steps 2 to 4.
    /// </summary>
    protected int indexPaused = -1; 
	/// <summary>
	/// Holds the landing-path setting from before InstantiateControls, so that OnDisable can
	/// restore it.
	/// </summary>
	bool prevLandingPathValue;
   
    public Level_Tutorial02()
    {
        
    }

    
    /// <summary>
    /// Uses the same calm day as the first tutorial: no wind, fog, storm or rain, with clouds at
    /// 0.4 and height 0.7.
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
        ControlModeFull = false;
        ControlModeSimulation = false;

        // The setting is read before it is overwritten, so OnDisable can put the player's choice
        // back.
        prevLandingPathValue = Master.LandingPathEnabled;
        Master.LandingPathEnabled = false;

        base.InstantiateControls();
        // The slide panel stays locked until SetStep reaches index 5.
        GUIControls.GetComponentInChildren<GUISlidePanelControls>().ControlsDisabled = true;

        // Nothing in this class shows the view button again.
        Gui.GetComponent<GUIManager>().BtnView.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        Master.LandingPathEnabled = prevLandingPathValue;
    }

    public override void StartMission()
    {
        // The setting is turned off again at mission start. This runs after InstantiateControls
        // has already saved prevLandingPathValue, so the saved value is unaffected.
        Master.LandingPathEnabled = false;

        base.StartMission();
    }

    /// <summary>
    /// On each refresh, a one-second reload coroutine starts when the selected weapon is the AGM-45
    /// and its ammo is 0. The ammo text and the weapon texture are then redrawn from
    /// ActiveAircraftWeapon.
    /// </summary>
    public override void RefreshWeapon()
	{
        // ricarica alla fine
        if(ActiveAircraftWeapon.Ammo == 0 && ActiveAircraftWeapon.WeaponName == "AGM-45")
        {
            StartCoroutine(reloadweapons());
        }

		// GUIAmmo and GUIWeaponTexture are looked up by name under GUIControls on every refresh.
		GameObject g = Level.FindGO(GUIControls, "GUIAmmo");
		g.GetComponent<GUIText>().text = ActiveAircraftWeapon.GetAmmoText();
		
		g = Level.FindGO(GUIControls, "GUIWeaponTexture");
        
        g.GetComponent<GUITexture>().texture = ActiveAircraftWeapon.WeaponTexture;
    }

    protected IEnumerator reloadweapons()
    {
        // WaitForSeconds counts scaled game time, so the call to Reload comes one game second
        // after the coroutine starts.
        yield return new WaitForSeconds(1);
        Reload();
    }
    
    protected override void Awake()
    {
        Master.CameraView = 0;

        Master.Aircraft = "F18";
        // A new MngWeaponSet20 replaces whatever loadout was chosen. Its ground slot holds four
        // G45 weapons, and step 6 asks for that type by name.
        Master.Weaponset = new MngWeaponSet20();
        Master.Weaponset.GroundType = "G45";
        Master.Weaponset.GroundCount = 4;
        MngScenario mngScenario = new MngScenario();
        mngScenario.ID = "02";
        mngScenario.Name = Localization.Get("tutorial02");
        mngScenario.Date = new DateTime(2014, 1, 1);
        mngScenario.Username = "Cyvavan";
        // MissionStart is empty and the start equals the map centre, 45.32 / 10.88.
        mngScenario.MissionStart = string.Empty;
        mngScenario.Latitude = 45.32f;
        mngScenario.Longitude = 10.88f;
        mngScenario.MissionStartLatitude = 45.32f;
        mngScenario.MissionStartLongitude = 10.88f;

        // OIL1 at 45.6 / 10.9 is the only scenario object. It is enemy, main target and waypoint,
        // and it is the target of the last two steps.
        MngScenarioObject oilDepot = new MngScenarioObject();
        oilDepot.Latitude = 45.6f;
        oilDepot.Longitude = 10.9f;
        oilDepot.ID = "OIL1";
        oilDepot.Name = "OIL1";
        oilDepot.ResourceName = "OIL";
        oilDepot.IsMainTarget = true;
        oilDepot.IsWaypoint = true;
        oilDepot.IsEnemy = true;
        mngScenario.ScenarioObjects.Add(oilDepot);

        Master.CurrentMngScenario = mngScenario;

        // Each object with a ResourceName is copied into the navigator. OIL1 takes IsWaypoint true
        // from its entry, and because its name is not F18, F16, M29 or CHP it is not flagged
        // IsAir.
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

        // base.Awake() is called only after the weapon set, the scenario and the start fields are
        // in place.
        base.Awake();
        
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadWorld(MapStartLatitude, MapStartLongitude);
        GameObject.Find("Terrains").GetComponent<RNavigator>().LoadTerrains(StartLatitude, StartLongitude);

        // Hidden here, and shown by SetStep at index 1.
        Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(false);

		// LIPX is the target of steps 0 to 6; steps 7 and 8 target OIL1 instead.
		RNavigator.ActiveNavigator.SetWaypoint("LIPX", 45.395700f, 10.888500f);
        
		// Steps are indexed in the order they are added: 0 welcome, 1 ShowMap(true), 2 and 3 map
		// messages, 4 ShowMap(false), 5 combat switch, 6 weapon selection, 7 attack message, 8
		// destroy OIL1. SetStep, SetResumed and FixedUpdate rely on these numbers.
		LevelStep_Message stepWelcome = new LevelStep_Message();
		stepWelcome.TargetName = "LIPX";
		stepWelcome.MessageDuration = 8.0f;
		stepWelcome.Message = Localization.Get("msg_tutorial2a");
		Steps.Add(stepWelcome);
		
		LevelStep_ShowMap stepShowMap1 = new LevelStep_ShowMap(true);
		stepShowMap1.TargetName = "LIPX";
		stepShowMap1.MessageDuration = 0.0f;
		stepShowMap1.Message = Localization.Get("msg_tutorial2b");
		Steps.Add(stepShowMap1);

		LevelStep_Message stepMap = new LevelStep_Message();
		stepMap.TargetName = "LIPX";
		stepMap.MessageDelay = 2.0f;
		stepMap.MessageDuration = 8.0f;
		stepMap.Message = Localization.Get("msg_tutorial2c");
		Steps.Add(stepMap);

		LevelStep_Message stepAirBase = new LevelStep_Message();
		stepAirBase.TargetName = "LIPX";
		stepAirBase.MessageDuration = 12.0f;
		stepAirBase.MessageDelay = 2.0f;
		stepAirBase.Message = Localization.Get("msg_tutorial2d");
		Steps.Add(stepAirBase);
		
		LevelStep_ShowMap stepShowMap2 = new LevelStep_ShowMap(false);
		stepShowMap2.TargetName = "LIPX";
		stepShowMap2.MessageDuration = 0.0f;
		stepShowMap2.Message = Localization.Get("msg_tutorial2e");
        Steps.Add(stepShowMap2);

		LevelStep_SwitchCombact stepSwitchCombact = new LevelStep_SwitchCombact();
		stepSwitchCombact.TargetName = "LIPX";
		stepSwitchCombact.MessageDelay = 2.0f;
		stepSwitchCombact.MessageDuration = 0.0f;
		stepSwitchCombact.Message = Localization.Get("msg_tutorial2f");
		Steps.Add(stepSwitchCombact);

        LevelStep_SelectWeapon stepSelectWeapon = new LevelStep_SelectWeapon("G45");
		stepSelectWeapon.TargetName = "LIPX";
		stepSelectWeapon.MessageDelay = 2.0f;
		stepSelectWeapon.MessageDuration = 0.0f;
		stepSelectWeapon.Message = Localization.Get("msg_tutorial2g");
		Steps.Add(stepSelectWeapon);

        LevelStep_Message stepGroundAttack = new LevelStep_Message();
        stepGroundAttack.TargetName = "OIL1";
        stepGroundAttack.MessageDelay = 2.0f;
        stepGroundAttack.MessageDuration = 8.0f;
		stepGroundAttack.Message = Localization.Get("msg_tutorial2h");
		Steps.Add(stepGroundAttack);

		LevelStep_DestroyTarget stepAttackOil1 = new LevelStep_DestroyTarget();
		stepAttackOil1.TargetName = "OIL1";
		stepAttackOil1.MessageDelay = 2.0f;
		// The message is the localized destroy-target text, a space, then OIL1.
		stepAttackOil1.Message = string.Format("{0} {1}", Localization.Get("msg_destroytarget"), "OIL1");
		stepAttackOil1.AudioClipName = "destroy";
		Steps.Add(stepAttackOil1);
	}

    public override void SetPaused()
    {
        // Records the current step so SetResumed knows which step the pause interrupted.
        indexPaused = CurrentStepIndex;
        base.SetPaused();
    }

    public override void SetResumed()
    {
        base.SetResumed();
        // If the map is not showing on resume and step 2, 3 or 4 was current at the pause, the map
        // is reopened and that step is marked not accomplished. For example, paused at index 3
        // with MapMode false, this calls ShowMap() and sets Steps[3].Accomplished to false.
        if (indexPaused > -1 && !MapMode && indexPaused > 1 && indexPaused < 5)
        {
            ShowMap();
            Steps[indexPaused].Accomplished = false;
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // While a pause is pending, step 2 to 4 is current, the map is showing and the map viewer
        // is present, the viewer's buttons are set again and indexPaused is cleared, so this runs
        // once per pause. Refuel is disabled; Back is disabled at steps 2 and 3 and enabled at
        // step 4, as SetStep does.
        if ( indexPaused > -1 && CurrentStepIndex > 1 && CurrentStepIndex < 5 && MapMode && Gui.GetComponentInChildren<ViewManagerMapInGame>() != null)
        {
            indexPaused = -1;


            Gui.GetComponentInChildren<ViewManagerMapInGame>().BtnRefuel.isEnabled = false;
            
            if (CurrentStepIndex < 4)
            {
                Gui.GetComponentInChildren<ViewManagerMapInGame>().BtnBack.isEnabled = false;
            }
            else
            {
                Gui.GetComponentInChildren<ViewManagerMapInGame>().BtnBack.isEnabled = true;
            }

        }
    }

    public override void SetStep(int StepIndex)
    {
        base.SetStep(StepIndex);
        switch (StepIndex)
        {
			// The map button appears at step 1, the ShowMap(true) step.
			case 1:
				Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(true);
				break;
            // These lines assume the map viewer is already under Gui when step 2 begins; Back and
            // Refuel are disabled for the map message steps.
            case 2:
                Gui.GetComponentInChildren<ViewManagerMapInGame>().BtnBack.isEnabled = false;
                Gui.GetComponentInChildren<ViewManagerMapInGame>().BtnRefuel.isEnabled = false;
                 
                break;
            // Back is enabled again at step 4, the ShowMap(false) step.
            case 4:
                Gui.GetComponentInChildren<ViewManagerMapInGame>().BtnBack.isEnabled = true;
                break;
            // From step 5 onward the map button is hidden and the slide panel, locked in
            // InstantiateControls, is unlocked for the combat steps.
            case 5:
				Gui.GetComponent<GUIManager>().BtnMap.gameObject.SetActive(false);
				GUIControls.GetComponentInChildren<GUISlidePanelControls>().ControlsDisabled = false;
				break;
        }
    }

    public override void TargetDestroyed(GameObject targetGo)
    {
        base.TargetDestroyed(targetGo);
        // After the base handling, the destroyed object's element, such as OIL1, is removed from
        // the navigator.
        RNavigator.ActiveNavigator.RemoveElement(targetGo);
    }

    public override void Win()
    {

        // Stores completion under MissionCompleted02 before the base win handling.
        PlayerPrefs.SetInt("MissionCompleted02", 1);
        base.Win();
    }

    public override void ShowWinSummary()
    {
        // Activates BtnNext only on this win path, then shows the tutorial's success text.
        base.ShowWinSummary();
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.BtnNext.SetActive(true);
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial2OK");
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingWin", Level.GetCurrentGALevelID() + "_Win", null);
    }

    public override void ShowGameOverSummary()
    {
        // The failure panel has no BtnNext, and the analytics label ends in "_Fail".
        base.ShowGameOverSummary();
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = Localization.Get("msg_tutorial2KO");
        RAnalytics.DesignEvents("TRAINING", "Results", "TrainingFail", Level.GetCurrentGALevelID() + "_Fail", null);

    }
}
