/*
 * Builds one level and then drives it. Awake registers this as ActiveLevel, loads weather, GUI and
 * cameras, spawns the aircraft, builds its weapons and runs InitMission. Start shows the intro,
 * and a coroutine calls StartMission after IntroDuration, which switches to PLAYING and starts
 * step 0. While playing and unpaused, FixedUpdate advances the clock, checks for a crash, keeps
 * the radar and missile target current and updates the steps, which move on through NextStep. Win
 * and GameOver both pass through endMission, whose finished flag lets only the first of them take
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the playable levels. Awake loads the weather, the GUI, the controls and the cameras,
/// places the player's aircraft and builds its weapons from the weapon set; after a short intro the
/// mission's steps run in order until the last one is accomplished (win) or the mission fails (game
/// over, also after a crash). It also keeps the pause, the map, the view, the radar targets and the
/// level clock.
/// </summary>
public class Level : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last level to wake is the one the steps and LandingPathDraw read
    /// through this static.
    /// </summary>
    public static Level ActiveLevel;
    /// <summary>
    /// Static so it outlives the level object; together with currentLevelName it forms
    /// GetCurrentGALevelID.
    /// </summary>
    public static eLevelType currentLevelType = eLevelType.TRAINING;
    // The playing level's name: NextClick selects the next one before its analytics event.
    static string currentLevelName = string.Empty;

    /// <summary>
    /// Seconds the intro message stays up, and also the wait before playIntro calls StartMission.
    /// </summary>
    const float IntroDuration = 3f;
    /// <summary>
    /// Seconds between a crash being detected and GameOver, while the destroyed-by notice is shown.
    /// </summary>
    const float DestroyedByDuration = 3f;

    public eLevelType LevelType = eLevelType.TRAINING;

    // Weather, read by the weather set and the aircraft.
    public float SettingsWind;
    public float SettingsWindDirection;
    public float SettingsClouds;
    public float SettingsFog;
    public float SettingsCloudsHeight;
    public bool SettingsStorm;
    public bool SettingsRain;

    public bool ControlModeFull;
    public bool ControlModeSimulation;

    public float MapStartLatitude;
    public float MapStartLongitude;
    public float StartLatitude;
    public float StartLongitude;
    public float StartRotationY;
    public float StartX;
    public float StartY = 1000f;
    public float StartZ;
    /// <summary>
    /// StartPotenza, StartSpeed and StartCarrello are applied in Awake only when the mission does
    /// not start from the carrier.
    /// </summary>
    public float StartPotenza = 0.8f;
    public float StartSpeed = 200f;
    public eGearState StartCarrello = eGearState.UP;

    [HideInInspector] public GameObject Gui;
    [HideInInspector] public GameObject GUIControls;
    [HideInInspector] public GameObject CameraGroup;
    [HideInInspector] public GameObject MainCamera;
    [HideInInspector] public GameObject CockpitCamera;
    [HideInInspector] public GameObject InnerCockpitCamera;
    [HideInInspector] public GameObject Shadow;
    [HideInInspector] public GameObject ActiveCarrier;
    [HideInInspector] public Aircraft ActiveAircraft;

    [HideInInspector] public List<LevelStep> Steps = new List<LevelStep>();
    [HideInInspector] public LevelStep CurrentStep;
    /// <summary>
    /// Stays -1 until StartMission calls SetStep(0); NextStep moves to CurrentStepIndex + 1.
    /// </summary>
    [HideInInspector] public int CurrentStepIndex = -1;

    [HideInInspector] public List<AircraftWeapon> AircraftWeapons = new List<AircraftWeapon>();
    [HideInInspector] public AircraftWeapon ActiveAircraftWeapon;
    [HideInInspector] public string ActiveAircraftWeaponName = string.Empty;
    [HideInInspector] public List<string> WeaponsUsed = new List<string>();
    [HideInInspector] public List<string> LastWeaponsUsed = new List<string>();
    /// <summary>
    /// While false, Reload returns without touching the weapons.
    /// </summary>
    [HideInInspector] public bool AllowReload = true;
    [HideInInspector] public bool Flares;

    [HideInInspector] public List<TargetTag> TargetTags = new List<TargetTag>();
    [HideInInspector] public TargetTag RadarCurrentWaypoint;
    [HideInInspector] public TargetTag RadarCurrentTarget;
    [HideInInspector] public GameObject CurrentMissileTarget;

    [HideInInspector] public List<GameObject> ReplayObjectList = new List<GameObject>();
    [HideInInspector] public bool Recording;
    [HideInInspector] public int IflolsState = -1;
    [HideInInspector] public int ILSState;

    [HideInInspector] public bool MapMode;
    [HideInInspector] public bool CombactMode;
    [HideInInspector] public float LevelTime;
    [HideInInspector] public float BestSavedTime;
    /// <summary>
    /// crash fills this from the aircraft's CollisionName only when it is still empty, so a reason
    /// set earlier is kept; ShowGameOverSummary prints it.
    /// </summary>
    [HideInInspector] public string DestroyedBy = string.Empty;

    private GUIManager guiManager;
    /// <summary>
    /// Kept parallel to AircraftWeapons by addWeapon: the same index names the same weapon, which
    /// selectWeapon and Reload rely on.
    /// </summary>
    private List<string> weaponIds = new List<string>();
    private List<GameObject> weaponRacks = new List<GameObject>();
    private bool carrierStart;
    /// <summary>
    /// Set once by endMission; afterwards NextStep, Win and GameOver return at once, so a mission
    /// ends only one way.
    /// </summary>
    private bool finished;

    public MngWeaponSet20 WeaponsetItem
    {
        get { return Master.Weaponset; }
    }

    public MngAircraftLevel AircraftItem
    {
        get { return MngAircraftLevel.Get(Master.Aircraft); }
    }

    public static GameObject FindGO(GameObject root, string name)
    {
        return Master.FindGO(root, name);
    }

    /// <summary>
    /// A level of type TRAINING named L1 gives "TRAINING_L1", which InitMission also uses in the
    /// PlayerPrefs key "BestTime_TRAINING_L1".
    /// </summary>
    public static string GetCurrentGALevelID()
    {
        return currentLevelType + "_" + currentLevelName;
    }

    /// <summary>
    /// Order matters here: InstantiateControls must come before SetView, which needs MainCamera,
    /// and before Start, which needs guiManager; the aircraft must exist before SetView and
    /// buildWeapons look inside it.
    /// </summary>
    protected virtual void Awake()
    {
        ActiveLevel = this;
        currentLevelType = LevelType;
        currentLevelName = Master.SelectedLevelName;
        Master.GameState = eGameState.INTRO;
        Master.Paused = false;
        Time.timeScale = 1f;

        LoadWeatherSet();
        InstantiateControls();

        // A mission that starts from the carrier waits for it: SetActiveCarrier puts the aircraft
        // on the catapult.
        carrierStart = Master.CurrentMngScenario != null && Master.CurrentMngScenario.MissionStart == "CAR";
        // The prefab path repeats the aircraft name, so an aircraft named X loads "Aircrafts/X/X".
        GameObject aircraft = (GameObject)Instantiate(Resources.Load(string.Format("Aircrafts/{0}/{0}", Master.Aircraft)),
            new Vector3(StartX, StartY, StartZ), Quaternion.Euler(0f, StartRotationY, 0f));
        ActiveAircraft = aircraft.GetComponent<Aircraft>();
        // On a carrier start the flight state is left alone; SetActiveCarrier sets the aircraft up
        // for launch instead.
        if (!carrierStart)
        {
            ActiveAircraft.Stato = eAereoState.INVOLO;
            ActiveAircraft.LandingGearState = StartCarrello;
            ActiveAircraft.SetPotenza(StartPotenza);
            ActiveAircraft.Velocita = StartSpeed;
        }
        CockpitCamera = FindGO(aircraft, "CockpitCamera");
        InnerCockpitCamera = FindGO(aircraft, "InnerCockpitCamera");
        Shadow = FindGO(aircraft, "Shadow");
        SetView(Master.CameraView);

        buildWeapons();
        InitMission();
    }

    void Start()
    {
        guiManager.SetStart();
        // The intro names the mission.
        if (Master.CurrentMngScenario != null)
        {
            guiManager.GUIMessageIntro.DisplayMessage(Master.CurrentMngScenario.Name, IntroDuration);
        }
        StartCoroutine(playIntro());
    }

    IEnumerator playIntro()
    {
        yield return new WaitForSeconds(IntroDuration);
        StartMission();
    }

    protected virtual void LoadWeatherSet()
    {
        Instantiate(Resources.Load("WeatherSets/DAY"));
    }

    protected virtual void InstantiateControls()
    {
        Gui = (GameObject)Instantiate(Resources.Load("GUI/GUI"));
        guiManager = Gui.GetComponent<GUIManager>();
        GUIControls = (GameObject)Instantiate(Resources.Load("GUI/GUIControls"));
        CameraGroup = (GameObject)Instantiate(Resources.Load("Cameras/CameraGroup"),
            new Vector3(StartX, StartY, StartZ), Quaternion.Euler(0f, StartRotationY, 0f));
        MainCamera = FindGO(CameraGroup, "MainCamera");
    }

    /// <summary>
    /// Once the level is built: the clock and the best time saved for this level.
    /// </summary>
    public virtual void InitMission()
    {
        LevelTime = 0f;
        // GetFloat returns the default 0 when no time has been saved for this level.
        BestSavedTime = PlayerPrefs.GetFloat("BestTime_" + GetCurrentGALevelID(), 0f);
    }

    public virtual void StartMission()
    {
        Master.GameState = eGameState.PLAYING;
        guiManager.SetResumed();
        RefreshWeapon();
        // With no steps, CurrentStep stays null and no step ever calls NextStep.
        if (Steps.Count > 0)
        {
            SetStep(0);
        }
    }

    protected virtual void FixedUpdate()
    {
        // While paused or outside PLAYING the clock, the crash check and the steps all stand
        // still.
        if (Master.GameState != eGameState.PLAYING || Master.Paused)
        {
            return;
        }

        LevelTime += Time.deltaTime;

        // crash sets GameState to END at once, so the next FixedUpdate returns early and the
        // coroutine starts only once.
        if (ActiveAircraft.Stato == eAereoState.ESPLOSO || ActiveAircraft.Stato == eAereoState.COLLISIONETERRA)
        {
            StartCoroutine(crash());
            return;
        }

        // The radar falls back on the current step's target, which may be spawned only later.
        if (RadarCurrentWaypoint == null && CurrentStep != null && !string.IsNullOrEmpty(CurrentStep.TargetName))
        {
            SetRadarTargetByID(CurrentStep.TargetName);
        }
        // Taken before updateMissileTarget so the GUI is toggled only on a change: gaining a
        // target enables the target view and camera, losing it disables them.
        bool targetShown = CurrentMissileTarget != null;
        updateMissileTarget();
        // The target view and its camera show while the weapon has a target.
        if (targetShown != (CurrentMissileTarget != null))
        {
            Gui.GetComponentInChildren<GUITargetView>(true).enabled = !targetShown;
            Gui.GetComponentInChildren<GUITargetCamera>(true).enabled = !targetShown;
        }

        LevelStep step = CurrentStep;
        if (step != null)
        {
            step.Update();
        }
        // Targets can be destroyed out of order, so the destroy steps still waiting are checked too.
        for (int i = 0; i < Steps.Count && Master.GameState == eGameState.PLAYING; i++)
        {
            if (Steps[i] != step && !Steps[i].Accomplished && Steps[i] is LevelStep_DestroyTarget)
            {
                Steps[i].Update();
            }
        }
    }

    IEnumerator crash()
    {
        Master.GameState = eGameState.END;
        CurrentStep = null;
        if (string.IsNullOrEmpty(DestroyedBy))
        {
            DestroyedBy = ActiveAircraft.CollisionName;
        }
        guiManager.ShowDestroyedBy();
        yield return new WaitForSeconds(DestroyedByDuration);
        // Goes through GameOver, so a mission that already ended through endMission is not ended
        // again.
        GameOver(DestroyedBy);
    }

    /// <summary>
    /// StepIndex must be a valid index into Steps. The radar target is set before the step's Start,
    /// so the step begins with the radar already pointing at its target.
    /// </summary>
    public virtual void SetStep(int StepIndex)
    {
        CurrentStepIndex = StepIndex;
        CurrentStep = Steps[StepIndex];
        if (!string.IsNullOrEmpty(CurrentStep.TargetName))
        {
            SetRadarTargetByID(CurrentStep.TargetName);
        }
        CurrentStep.Start();
    }

    public void NextStep()
    {
        if (finished)
        {
            return;
        }
        // With 3 steps, finishing index 2 gives 3, which is not below 3, so the level is won.
        if (CurrentStepIndex + 1 < Steps.Count)
        {
            SetStep(CurrentStepIndex + 1);
        }
        else
        {
            // Cleared before Win so FixedUpdate cannot update a finished step again.
            CurrentStep = null;
            Win();
        }
    }

    public void ShowMessage(string message, float duration, float delay)
    {
        guiManager.GUIMessage.DisplayMessage(message, duration, delay);
    }

    public virtual void Win()
    {
        if (finished)
        {
            return;
        }
        endMission();
        ShowWinSummary();
    }

    public void GameOver()
    {
        GameOver(string.Empty);
    }

    public void GameOver(string message)
    {
        if (finished)
        {
            return;
        }
        // An empty message keeps whatever DestroyedBy already holds, for example the collision
        // name set by crash.
        if (!string.IsNullOrEmpty(message))
        {
            DestroyedBy = message;
        }
        endMission();
        ShowGameOverSummary();
    }

    void endMission()
    {
        // finished is set first, so any Win or GameOver triggered by the calls below returns at
        // once.
        finished = true;
        Master.GameState = eGameState.END;
        CurrentStep = null;
        if (MapMode)
        {
            HideMap();
        }
        guiManager.ShowGameover();
    }

    /// <summary>
    /// After the end panel's Setup: a won level offers the next one.
    /// </summary>
    public virtual void ShowWinSummary()
    {
        // Runs after endMission's ShowGameover; GetComponentInChildren without includeInactive
        // skips inactive objects, so the end panel has to be active by now.
        Gui.GetComponentInChildren<MigEndMission>().BtnNext.SetActive(true);
    }

    /// <summary>
    /// After the end panel's Setup: the reason of the failure, when there is one, as the debriefing.
    /// </summary>
    public virtual void ShowGameOverSummary()
    {
        if (string.IsNullOrEmpty(DestroyedBy))
        {
            return;
        }
        MigEndMission endPanel = Gui.GetComponentInChildren<MigEndMission>();
        endPanel.MessageTab.SetActive(true);
        endPanel.LblDebriefingMessageText.gameObject.SetActive(true);
        endPanel.LblDebriefingMessageText.text = DestroyedBy;
    }

    public virtual void SetPaused()
    {
        if (MapMode)
        {
            HideMap();
        }
        Master.Paused = true;
        // With timeScale at 0, Unity stops calling FixedUpdate and scaled WaitForSeconds stops
        // counting, so the intro and crash coroutines also wait.
        Time.timeScale = 0f;
        // Played from a remote controller, the game stays half visible behind the pause panel.
        if (Master.RemoteControlled)
        {
            guiManager.SetPausedMP();
        }
        else
        {
            guiManager.SetPaused();
        }
    }

    public virtual void SetResumed()
    {
        Master.Paused = false;
        Time.timeScale = 1f;
        guiManager.SetResumed();
    }

    public void ShowMap()
    {
        MapMode = true;
        guiManager.ShowMap();
    }

    public void HideMap()
    {
        MapMode = false;
        guiManager.HideMap();
    }

    /// <summary>
    /// 0 outside (the camera group's camera), 1 cockpit, 2 inside the cockpit.
    /// </summary>
    public void SetView(int view)
    {
        Master.CameraView = view;
        // Exactly one camera is enabled for views 0 to 2; for example, view 1 turns off MainCamera
        // and InnerCockpitCamera. The cockpit cameras are optional, hence the null checks.
        MainCamera.GetComponent<Camera>().enabled = view == 0;
        if (CockpitCamera != null)
        {
            CockpitCamera.GetComponent<Camera>().enabled = view == 1;
        }
        if (InnerCockpitCamera != null)
        {
            InnerCockpitCamera.GetComponent<Camera>().enabled = view == 2;
        }
    }

    public virtual void SetActiveCarrier(GameObject Carrier)
    {
        ActiveCarrier = Carrier;
        ActiveAircraft.SetActiveCarrier(Carrier);
        // The aircraft is put on the catapult only during the intro of a carrier start; later
        // calls only update the carrier reference.
        if (carrierStart && Master.GameState == eGameState.INTRO)
        {
            ActiveAircraft.SetLancioPronto();
        }
    }

    public virtual void TargetDestroyed(GameObject targetGo)
    {
        // Inactive children are included (true), so every tag under the destroyed object leaves
        // the radar list.
        TargetTag[] tags = targetGo.GetComponentsInChildren<TargetTag>(true);
        TargetTags.RemoveAll(t => System.Array.IndexOf(tags, t) >= 0);
        // When the radar was pointing at a destroyed tag, it is cleared first, which also clears
        // RadarCurrentTarget, and then moved to the next valid tag.
        if (System.Array.IndexOf(tags, RadarCurrentWaypoint) >= 0)
        {
            SetRadarTarget(null);
            NextRadarTarget();
        }
    }

    /// <summary>
    /// The radar points at one target tag; it is also the missiles' target when it marks an enemy.
    /// </summary>
    public void SetRadarTarget(TargetTag target)
    {
        RadarCurrentWaypoint = target;
        // The waypoint can be any tag, but only an enemy becomes RadarCurrentTarget, which is the
        // only thing updateMissileTarget can lock.
        RadarCurrentTarget = (target != null && target.IsEnemy) ? target : null;
        if (StateManager.ActiveStateManager != null)
        {
            StateManager.ActiveStateManager.SetTargetName(target != null ? target.Name : string.Empty);
        }
    }

    public void SetRadarTargetByID(string id)
    {
        // When no enabled tag has the id, Find returns null and the radar is cleared; FixedUpdate
        // then retries with the current step's TargetName.
        SetRadarTarget(TargetTags.Find(t => t != null && t.enabled && t.Name == id));
    }

    public void NextRadarTarget()
    {
        // Dead entries go first, so the modulo below only ever lands on live tags.
        TargetTags.RemoveAll(t => t == null);
        // IndexOf gives -1 when there is no waypoint, so n = 1 starts the search at index 0. With
        // 4 tags and current 2, it checks 3, 0, 1 and then 2, and the current tag is chosen again
        // only as the last resort. With an empty list the loop does not run and the radar stays as
        // it is.
        int current = TargetTags.IndexOf(RadarCurrentWaypoint);
        for (int n = 1; n <= TargetTags.Count; n++)
        {
            TargetTag target = TargetTags[(current + n) % TargetTags.Count];
            if (target.enabled && target.gameObject.activeInHierarchy && (target != RadarCurrentWaypoint || n == TargetTags.Count))
            {
                SetRadarTarget(target);
                return;
            }
        }
    }

    void updateMissileTarget()
    {
        // Reset on every physics step, so a lock lasts only while the range and weapon checks
        // below still pass.
        CurrentMissileTarget = null;
        if (RadarCurrentTarget == null || ActiveAircraftWeapon == null)
        {
            return;
        }
        float distance = Vector3.Distance(ActiveAircraft.transform.position, RadarCurrentTarget.transform.position);
        // An air target needs a weapon with AirEnabled, and a ground target needs one with
        // GroundEnabled.
        bool suited = RadarCurrentTarget.IsAirTarget ? ActiveAircraftWeapon.AirEnabled : ActiveAircraftWeapon.GroundEnabled;
        if (distance < ActiveAircraftWeapon.Range && suited)
        {
            CurrentMissileTarget = RadarCurrentTarget.gameObject;
        }
    }

    /// <summary>
    /// The aircraft's machine gun, the missile rack of the weapon set's ground type and the flares,
    /// in that order; the first is active.
    /// </summary>
    void buildWeapons()
    {
        // Insertion order fixes the indices: selectWeapon(0) picks the machine gun, or the rack if
        // the aircraft has no machine gun.
        addWeapon("MachineGun", ActiveAircraft.GetComponentInChildren<AircraftMachineGun>());
        if (WeaponsetItem != null && !string.IsNullOrEmpty(WeaponsetItem.GroundType))
        {
            MngWeapon20 data = MngWeapon20.Get(WeaponsetItem.GroundType);
            GameObject rack = (GameObject)Instantiate(Resources.Load("Weapons/" + data.ResourceName),
                ActiveAircraft.transform.position, ActiveAircraft.transform.rotation);
            rack.transform.parent = ActiveAircraft.transform;
            // Trims the rack to GroundCount from the last child; a count of 0 or less keeps every
            // child. For example, 6 children with a count of 4 lose the last 2. Unparenting is
            // needed because Destroy is deferred to the end of the frame, so without it childCount
            // would not drop and the loop would never end.
            while (WeaponsetItem.GroundCount > 0 && rack.transform.childCount > WeaponsetItem.GroundCount)
            {
                Transform extra = rack.transform.GetChild(rack.transform.childCount - 1);
                extra.parent = null;
                Destroy(extra.gameObject);
            }
            AircraftWeapon weapon = rack.GetComponent<AircraftWeapon>();
            weapon.WeaponName = data.Name;
            weapon.Range = data.Range;
            weapon.AirEnabled = data.AirEnabled;
            weapon.GroundEnabled = data.GroundEnabled;
            weaponRacks.Add(rack);
            addWeapon(data.Id, weapon);
        }
        addWeapon("Flares", ActiveAircraft.GetComponentInChildren<AircraftFlares>());
        selectWeapon(0);
    }

    void addWeapon(string id, AircraftWeapon weapon)
    {
        // A missing component is skipped in both lists, so weaponIds and AircraftWeapons stay
        // aligned.
        if (weapon == null)
        {
            return;
        }
        weaponIds.Add(id);
        AircraftWeapons.Add(weapon);
    }

    void selectWeapon(int index)
    {
        // An index past the end, as after DestroyWeapons empties the lists, gives no active weapon
        // and an empty name.
        ActiveAircraftWeapon = index < AircraftWeapons.Count ? AircraftWeapons[index] : null;
        ActiveAircraftWeaponName = index < weaponIds.Count ? weaponIds[index] : string.Empty;
    }

    public void ChangeWeapon()
    {
        if (AircraftWeapons.Count == 0)
        {
            return;
        }
        // The old weapon stops firing before the switch. The index wraps: with 3 weapons and index
        // 2 active, (2 + 1) % 3 selects 0.
        ActiveAircraftWeapon.FireEnd();
        selectWeapon((AircraftWeapons.IndexOf(ActiveAircraftWeapon) + 1) % AircraftWeapons.Count);
        RefreshWeapon();
    }

    /// <summary>
    /// Shows the active weapon's ammo and picture on the controls.
    /// </summary>
    public virtual void RefreshWeapon()
    {
        if (ActiveAircraftWeapon == null)
        {
            return;
        }
        FindGO(GUIControls, "GUIAmmo").GetComponent<GUIText>().text = ActiveAircraftWeapon.GetAmmoText();
        FindGO(GUIControls, "GUIWeaponTexture").GetComponent<GUITexture>().texture = ActiveAircraftWeapon.WeaponTexture;
    }

    /// <summary>
    /// New weapons from the weapon set, keeping the active one; not while reloading is disallowed.
    /// </summary>
    public void Reload()
    {
        if (!AllowReload)
        {
            return;
        }
        // The name is saved because DestroyWeapons clears it. If the rebuilt set lacks that
        // weapon, IndexOf returns -1 and Max turns it into 0, the first weapon.
        string active = ActiveAircraftWeaponName;
        DestroyWeapons();
        buildWeapons();
        selectWeapon(Mathf.Max(0, weaponIds.IndexOf(active)));
        StartCoroutine(refreshWeaponNextFrame());
    }

    // The new rack counts its missiles in its Start, which runs before the next frame's updates.
    IEnumerator refreshWeaponNextFrame()
    {
        // Returning null resumes the coroutine on the next frame.
        yield return null;
        RefreshWeapon();
    }

    public void DestroyWeapons()
    {
        // Only the instantiated missile racks are destroyed; the machine gun and flares belong to
        // the aircraft and are added again by buildWeapons.
        foreach (GameObject rack in weaponRacks)
        {
            Destroy(rack);
        }
        weaponRacks.Clear();
        AircraftWeapons.Clear();
        weaponIds.Clear();
        selectWeapon(0);
    }
}
