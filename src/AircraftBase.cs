/*
 * Base component for a player aircraft: it holds the tuning values, wheel colliders, moving parts,
 * effects and sounds of one plane, and applies control values to them. Awake copies health and
 * fuel, chooses the material shader, caches the wheel colliders and stores a normal and a stiffer
 * carrier copy of each suspension spring. Start then adds external-tank fuel, sets the centre of
 * mass and poses the gear animation from LandingGearState. Input setters rotate control surfaces
 * and set engine visuals, the gear methods switch collider geometry and animation, and the crash
 * methods silence audio, stop engines and leave Stato in a crashed state. StartRefueling and
 * StopRefueling must be called as a pair, because each toggles the camera rotation and the
 * rigidbody's kinematic flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 618
public class AircraftBase : ReplayObject
{
    /// <summary>
    /// Chooses the surface mixing in SetTail: when true, AsseH and AsseV are mixed at 15 degrees
    /// each into the left and right angles, which then drive the V-tail objects; when false, only
    /// AsseH is used, at 30 degrees, on the aileron objects.
    /// </summary>
    public bool AileronRudder = true;
    public bool ForceInputMobile;
    public float AltitudeUpdateInterval = 0.2f;
    public float CoefficienteAerodinamica = 3f;
    public float StallSpeed = 75f;
    public float CameraDistance = 10f;
    public float CameraHeight = 4f;
    public float StableFlight = 500f;
    public float AltTang = 10000f;
    public float SpeedFactorH = 1f;
    public float SpeedFactorV = 1f;
    public float BurnsLenght = 1.6f;
	public float MaxLandingSpeed = 200;
	public float MaxTaxiSpeed = 100;
    public float MaxCarrierLandingSpeed = 160;
    public float MaxWaterLandingSpeed = 50;
    public float MaxVerticalLandingSpeed = 20;
    public float TakeOffTorque = 40000;
    public bool NoLoop = false;
    public bool ControlsDisabled = false;
    public eGearState LandingGearState;
    public eGearState WingsState;
    public int InitialHealth = 500;
    /// <summary>
    /// Copied into FuelLeft in Awake, raised in Start when external tanks are fitted, copied again
    /// there, and used as the refill amount in StopRefueling.
    /// </summary>
    public float InitialFuel = 10000;
    /// <summary>
    /// Scaled by the tank item's ExtraFuelPercentage in Start, and half of it is added to the
    /// rigidbody mass whatever that percentage is.
    /// </summary>
    public float ExternalTanksFuel = 10000;
    public float FuelBurnFactor = 30;
    public float RadarRange = 6000;
    public float MaxPower;
    public int InitialMaxSpeed = 500;
    public float CoefficientePortanzaFlap;
    /// <summary>
    /// Applied in the aircraft's own axes after it is snapped to the server position in
    /// StartRefueling.
    /// </summary>
    public Vector3 RefuelOffset = Vector3.zero;
	public bool WeaponsVisible = true;

    // Stealth
    public float StealthFactor = 1.0f;

    public bool ExponentialThrottle = false;
    public bool Vertical = false;

    /// <summary>
    /// The shader is swapped on this material in Awake, so every renderer that shares the material
    /// asset changes with it.
    /// </summary>
    public Material MainMaterial;

    /// <summary>
    /// Starts at InitialHealth; Hit subtracts damage and calls Collisione once the value is zero or
    /// below.
    /// </summary>
    [HideInInspector]
    public int Health;
    [HideInInspector]
    public bool AutoPilot;

    /// <summary>
    /// Set only through SetPotenza, and expected in 0..1: it becomes the alpha of the engine tint,
    /// sets the turbine pitch, and values above 0.9 turn the burners on.
    /// </summary>
    [HideInInspector]
    public float Potenza;
    /// <summary>
    /// Holds the last SetFlaps value, which is used directly as a rotation in degrees.
    /// </summary>
    [HideInInspector]
    public float Flaps;
    [HideInInspector]
    public int WireNumber;
    /// <summary>
    /// SetPotenza forces zero power while this is zero or below, and unpausing restarts the turbine
    /// sound only while it is above zero.
    /// </summary>
    public float FuelLeft;
    [HideInInspector]
    public float Altitude;

    /// <summary>
    /// This class sets COLLISIONETERRA on a ground crash, ESPLOSO on destruction, REFUELING when
    /// refueling starts and INVOLO when it stops.
    /// </summary>
    public eAereoState Stato;

    /// <summary>
    /// Not updated here; the crash and refuel methods write it back into the rigidbody so the body
    /// keeps its last motion after a kinematic or joint change.
    /// </summary>
    [HideInInspector]
    public Vector3 Velocity;
    [HideInInspector]
    public Vector3 Accel;
    [HideInInspector]
    public float Velocita;
    [HideInInspector]
    public float AirBrake;

    [HideInInspector]
    public bool LandingGearVisible;
    [HideInInspector]
    public int wheelTouches;

    /// <summary>
    /// Input axes read by SetTail; with AileronRudder true both feed the mixed surface angles.
    /// </summary>
    [HideInInspector]
    public float AsseH;
    [HideInInspector]
    public float AsseV;

    [HideInInspector]
    public float WingsAngle;
    [HideInInspector]
    public string AtterratoIn = string.Empty;
    [HideInInspector]
    public string CollisionName = string.Empty;

    [HideInInspector]
    public bool Stallo = false;

    protected bool Agganciato = false;

    protected float Resistenza = 0;
    protected float Portanza = 0;
    protected float Accelerazione;

    protected bool TonneauDx;
    protected bool TonneauSx;
    protected bool Loop;

    protected float LoopAngle = 0;
    protected float TonneauAngle = 0;

    protected float altitudeTimeLeft;
    protected Vector3 lastPosition;
    protected float wheelTouchesTimeLeft = 0.3f;
    /// <summary>
    /// Reset to 5 by both SetLandingGearDown and SetLandingGearUp.
    /// </summary>
    protected float timeGearLeft = 5;
    protected float timeStopLeft = 1.7f;
    protected float stalloTime = 0f;
    /// <summary>
    /// Written by SetTail and reused there for the rudder angle, so the rudder follows the left
    /// mixed value.
    /// </summary>
    protected float aileronLeftAngle = 0;
    protected float aileronRightAngle = 0;

    /// <summary>
    /// Backing field for HookEnabled; set it through the property so the hook mesh and springs
    /// follow.
    /// </summary>
    protected bool hookEnabled = false;

    public GameObject goCarrier;
    public GameObject goCarrierShip;
    public GameObject goWheelFront;
    public GameObject goWheelLeft;
    public GameObject goWheelRight;
    /// <summary>
    /// Each entry needs a WheelCollider, because the gear show and hide methods resize them along
    /// with the three main wheels.
    /// </summary>
    public GameObject[] goWheelAux;

    /// <summary>
    /// Cached in Awake from goWheelFront, goWheelLeft and goWheelRight; those objects must carry
    /// WheelColliders before Awake runs.
    /// </summary>
    protected WheelCollider wheelFront;
    protected WheelCollider wheelLeft;
    protected WheelCollider wheelRight;

    /// <summary>
    /// Snapshots of the suspension set on the prefab, taken in Awake before any gear or hook
    /// change. The carrier variants have 1.5 times the spring stiffness; HookEnabled installs them
    /// and ShowLandingGears puts the normal ones back.
    /// </summary>
    protected JointSpring wheelFrontSpring;
    protected JointSpring wheelLeftSpring;
    protected JointSpring wheelRightSpring;
    protected JointSpring wheelFrontCarrierSpring;
    protected JointSpring wheelLeftCarrierSpring;
    protected JointSpring wheelRightCarrierSpring;

    public GameObject goWaterWheelCenter;
    public GameObject goWaterWheelFront;
    public GameObject goWaterWheelLeft;
    public GameObject goWaterWheelRight;
    public GameObject goWingDxTrailRenderer;
    public GameObject goWingSxTrailRenderer;
    protected TrailRenderer wingDxTrailRenderer;
    protected TrailRenderer wingSxTrailRenderer;

    public GameObject goModel;
    public GameObject goModelDestroyed;
    public GameObject[] goExternalTanks;
    public GameObject[] goEngines;
    public GameObject goBurnSx;
    public GameObject goBurnDx;
    public GameObject goAileronLeft;
    public GameObject goAileronRight;
    public GameObject goRudder;
    public GameObject goRudderb;
    public GameObject goRudderV;
    public GameObject goRudderVb;
    /// <summary>
    /// Spoilers turning about X, with the m arrays moving the opposite way; the y arrays do the
    /// same about Y.
    /// </summary>
    public GameObject[] goSpoilersx;
    public GameObject[] goSpoilersxm;
    public GameObject[] goSpoilersy;
    public GameObject[] goSpoilersym;
    public GameObject goHook;
    /// <summary>
    /// Walked by the RefuelEnabled setter; null entries are skipped.
    /// </summary>
    public List<GameObject> goRefuels;
    public GameObject[] goFlaps;
    public GameObject[] goSlats;
    public GameObject goWingSx;
    public GameObject goWingDx;
    public GameObject goWheelMeshFront;

    public GameObject goAudioCrash;
    public GameObject goAudioExplosion;
    public GameObject goAudioTurbina;
    public GameObject goAudioGear;
    public GameObject goAudioAlarm;
    public GameObject goAudioAlarm2;
    public GameObject goAudioMissileAlarm;
    public GameObject goAudioSkid;
    public GameObject goAudioMetal;
	public GameObject goAudioWings;

    public GameObject goExplosion;
    public GameObject goSplash;
    public GameObject goSmokeLaunch;

    public GameObject[] goLandingMeshesOn;
    public GameObject[] goLandingMeshesOff;
    public GameObject[] goGroundCollision;

    /// <summary>
    /// Record at pause time which clips were playing, so unpausing resumes only those.
    /// </summary>
    protected bool audioGearPlaying;
    protected bool audioExplosionPlaying;
    protected bool audioCrashPlaying;
    private bool refuelEnabled = false;

    /// <summary>
    /// Camera view saved by StartRefueling and restored by StopRefueling when it was not view 0.
    /// </summary>
    private int previousCameraView = 0;

    /// <summary>
    /// Mixed example with AsseH 1, AsseV 0: left -15, right 15, rudder yaw -7.5. With AsseV 1,
    /// AsseH 0: left and right are both -15, so both tail surfaces move together as an elevator.
    /// Unmixed example with AsseH 0.5: left -15, right 15.
    /// </summary>
    protected virtual void SetTail()
    {
        if (AileronRudder)
        {
            aileronLeftAngle = -AsseH * 15 - AsseV * 15;
            aileronRightAngle = -AsseV * 15 + AsseH * 15;
        }
        else
        {
            aileronLeftAngle = -AsseH * 30;
            aileronRightAngle = AsseH * 30;
        }

        // In mixed mode the aileron objects are left where they are, and the mixed angles go to
        // the V-tail pair below.
        if (!AileronRudder)
        {
            // The stored angle is negated when applied, so the left aileron turns to 15 degrees in
            // the unmixed example above.
            goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
            goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
        }
        if (goRudder != null)
        {
            // The yaw is half of the left angle, so in mixed mode elevator input also moves the
            // rudder.
            goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, aileronLeftAngle / 2, goRudder.transform.localEulerAngles.z);
            if (goRudderb != null) goRudderb.transform.localEulerAngles = new Vector3(goRudderb.transform.localEulerAngles.x, aileronLeftAngle / 2, goRudderb.transform.localEulerAngles.z);
        }

        if (goRudderV != null)
        {
            // Unmixed mode gives both surfaces the same pitch of AsseV times 20 degrees; mixed
            // mode gives each its own negated angle.
            if (!AileronRudder)
            {
                goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
                if (goRudderVb != null) goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
            }
            else
            {
                goRudderV.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
                if (goRudderVb != null) goRudderVb.transform.localEulerAngles = new Vector3(-aileronRightAngle, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
            }
        }
    }

    /// <summary>
    /// Each call moves the spoilers only a fraction, Time.deltaTime times 2, of the way to AirBrake
    /// times 40 degrees, so it has to run every frame to reach the target. LerpAngle takes the
    /// short way round the wrap, since localEulerAngles reads -40 as 320.
    /// </summary>
    protected virtual void SetAirbrake()
    {
        foreach (GameObject gos in goSpoilersx)
        {
            gos.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(gos.transform.localEulerAngles.x, -AirBrake * 40, Time.deltaTime * 2), gos.transform.localEulerAngles.y, gos.transform.localEulerAngles.z);
        }
        foreach (GameObject gos in goSpoilersxm)
        {
            gos.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(gos.transform.localEulerAngles.x, AirBrake * 40, Time.deltaTime * 2), gos.transform.localEulerAngles.y, gos.transform.localEulerAngles.z);
        }
        foreach (GameObject gos in goSpoilersy)
        {
            gos.transform.localEulerAngles = new Vector3(gos.transform.localEulerAngles.x, Mathf.LerpAngle(gos.transform.localEulerAngles.y, -AirBrake * 40, Time.deltaTime * 2), gos.transform.localEulerAngles.z);
        }
        foreach (GameObject gos in goSpoilersym)
        {
            gos.transform.localEulerAngles = new Vector3(gos.transform.localEulerAngles.x, Mathf.LerpAngle(gos.transform.localEulerAngles.y, AirBrake * 40, Time.deltaTime * 2), gos.transform.localEulerAngles.z);
        }
    }

    /// <summary>
    /// Stores the carrier and looks up its child named "CarrierShip" through
    /// Master.FindInChildrens.
    /// </summary>
    public void SetActiveCarrier(GameObject Carrier)
    {
        goCarrier = Carrier;
        goCarrierShip = Master.FindInChildrens(Carrier.transform, "CarrierShip").gameObject;
    }

    /// <summary>
    /// The springs must be captured here, before Start runs the gear methods and the HookEnabled
    /// setter, because those overwrite the colliders' suspension.
    /// </summary>
    protected virtual void Awake()
    {
        Health = InitialHealth;
        FuelLeft = InitialFuel;

        if (MainMaterial != null)
        {
            // With no saved preference the default "Details Medium" is used, which selects the
            // specular shader.
            if (PlayerPrefs.GetString("DetailLevel", "Details Medium") == "Details Low")
            {
                MainMaterial.shader = Shader.Find("CYVAVAN/Diffuse");
            }
            else
            {
                MainMaterial.shader = Shader.Find("CYVAVAN/Specular");
            }
        }

        wheelFront = goWheelFront.GetComponent<WheelCollider>();
        wheelLeft = goWheelLeft.GetComponent<WheelCollider>();
        wheelRight = goWheelRight.GetComponent<WheelCollider>();

        // JointSpring is a struct, so each saved spring is an independent copy that later collider
        // changes do not affect.
        wheelFrontSpring = new JointSpring();
        wheelFrontSpring.damper = wheelFront.suspensionSpring.damper;
        wheelFrontSpring.targetPosition = wheelFront.suspensionSpring.targetPosition;
        wheelFrontSpring.spring = wheelFront.suspensionSpring.spring;

        wheelFrontCarrierSpring = new JointSpring();
        wheelFrontCarrierSpring.damper = wheelFront.suspensionSpring.damper;
        wheelFrontCarrierSpring.targetPosition = wheelFront.suspensionSpring.targetPosition;
        // Example: a prefab spring of 20000 gives a carrier spring of 30000; damper and target
        // position are left unchanged.
        wheelFrontCarrierSpring.spring = wheelFront.suspensionSpring.spring * 1.5f;

        wheelLeftSpring = new JointSpring();
        wheelLeftSpring.damper = wheelLeft.suspensionSpring.damper;
        wheelLeftSpring.targetPosition = wheelLeft.suspensionSpring.targetPosition;
        wheelLeftSpring.spring = wheelLeft.suspensionSpring.spring;

        wheelLeftCarrierSpring = new JointSpring();
        wheelLeftCarrierSpring.damper = wheelLeft.suspensionSpring.damper;
        wheelLeftCarrierSpring.targetPosition = wheelLeft.suspensionSpring.targetPosition;
        wheelLeftCarrierSpring.spring = wheelLeft.suspensionSpring.spring * 1.5f;

        wheelRightSpring = new JointSpring();
        wheelRightSpring.damper = wheelRight.suspensionSpring.damper;
        wheelRightSpring.targetPosition = wheelRight.suspensionSpring.targetPosition;
        wheelRightSpring.spring = wheelRight.suspensionSpring.spring;

        wheelRightCarrierSpring = new JointSpring();
        wheelRightCarrierSpring.damper = wheelRight.suspensionSpring.damper;
        wheelRightCarrierSpring.targetPosition = wheelRight.suspensionSpring.targetPosition;
        wheelRightCarrierSpring.spring = wheelRight.suspensionSpring.spring * 1.5f;

        wingDxTrailRenderer = goWingDxTrailRenderer.GetComponent<TrailRenderer>();
        wingSxTrailRenderer = goWingSxTrailRenderer.GetComponent<TrailRenderer>();

        // Master.PausedChanged is a static event; OnDestroy removes this handler so the event does
        // not keep calling a destroyed component.
        Master.PausedChanged += OnPausedChanged;
    }

    protected virtual void OnDestroy()
    {
        Master.PausedChanged -= OnPausedChanged;
    }

    /// <summary>
    /// Only goAudioAlarm is checked; every other audio object used below has to be assigned and
    /// carry an AudioSource.
    /// </summary>
    protected virtual void OnPausedChanged(object sender, System.EventArgs e)
    {
        if ((goAudioAlarm == null) || (goAudioAlarm.GetComponent<AudioSource>() == null)) return;

        if (Master.Paused)
        {
            // Alarms, skid, gun and turbine are stopped rather than paused. Only the turbine is
            // restarted on unpause, and only if the aircraft has not crashed or exploded and
            // still has fuel.
            goAudioAlarm2.GetComponent<AudioSource>().Stop();
            goAudioAlarm.GetComponent<AudioSource>().Stop();
            goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
            goAudioSkid.GetComponent<AudioSource>().Stop();
            GetComponentInChildren<AircraftMachineGun>().GetComponent<AudioSource>().Stop();

            goAudioTurbina.GetComponent<AudioSource>().Stop();
            if ((goAudioWings != null) && (goAudioWings.GetComponent<AudioSource>() != null))
            {
                goAudioWings.GetComponent<AudioSource>().Stop();
            }

            // isPlaying must be read before Pause, because a paused source reports that it is not
            // playing.
            audioGearPlaying = goAudioGear.GetComponent<AudioSource>().isPlaying;
            audioExplosionPlaying = goAudioExplosion.GetComponent<AudioSource>().isPlaying;
            audioCrashPlaying = goAudioCrash.GetComponent<AudioSource>().isPlaying;

            goAudioGear.GetComponent<AudioSource>().Pause();
            goAudioExplosion.GetComponent<AudioSource>().Pause();
            goAudioCrash.GetComponent<AudioSource>().Pause();
        }
        else
        {
            // A crashed, exploded or fuel-empty aircraft stays silent after unpausing.
            if ((Stato != eAereoState.ESPLOSO) && (Stato != eAereoState.COLLISIONETERRA) && (FuelLeft > 0))
            {
                goAudioTurbina.GetComponent<AudioSource>().Play();
            }

            if (audioGearPlaying)
                goAudioGear.GetComponent<AudioSource>().Play();
            if (audioExplosionPlaying)
                goAudioExplosion.GetComponent<AudioSource>().Play();
            if (audioCrashPlaying)
                goAudioCrash.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// base.Start runs first so ReplayObject finishes its own setup before this class changes any
    /// state.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        if (ForceInputMobile)
        {
            Master.IsMobile = true;
            Master.InputKeyboard = false;
        }

        Master.Replay = false;

        // External tanks count as fitted when the active weapon set names a tank type. Example:
        // ExternalTanksFuel 10000 with ExtraFuelPercentage 0.5 gives InitialFuel 10000 + 5000, and
        // the mass grows by 5000 either way.
        if ((Level.ActiveLevel.WeaponsetItem != null) && !string.IsNullOrEmpty(Level.ActiveLevel.WeaponsetItem.TankType))
        {
            MngWeapon20 item = MngWeapon20.Get(Level.ActiveLevel.WeaponsetItem.TankType);
            InitialFuel += ExternalTanksFuel * item.ExtraFuelPercentage;

            GetComponent<Rigidbody>().mass += ExternalTanksFuel / 2;
        }
        else
        {
            // Without a tank type the tank meshes are hidden, and fuel and mass stay at their base
            // values.
            foreach (GameObject goExternalTank in goExternalTanks)
            {
                goExternalTank.GetComponent<Renderer>().enabled = false;
            }
        }

        // Copied again because InitialFuel may have grown since Awake.
        FuelLeft = InitialFuel;

        lastPosition = transform.position;
        // GameObject.Find searches the whole scene, so the object named "centerofmass" must be
        // unique there; its local position becomes this body's centre of mass.
        GetComponent<Rigidbody>().centerOfMass = GameObject.Find("centerofmass").transform.localPosition;

        goModelDestroyed.SetActive(false);
        // Goes through the setter, which returns the hook mesh to 0 degrees; the false branch does
        // not change the springs.
        HookEnabled = false;

        if (!Master.Replay)
        {
            // Frame 0 of the "gear" clip is the lowered pose and the clip end is the raised pose,
            // so lowered states sample 0 and raised states sample the clip length.
            switch (LandingGearState)
            {
                case eGearState.TODOWN:
                case eGearState.DOWN:
                    ShowLandingGears();
                    goModel.GetComponent<Animation>()["gear"].clip.SampleAnimation(goModel, 0);
                    break;
                case eGearState.UP:
                case eGearState.TOUP:
                    goModel.GetComponent<Animation>()["gear"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear"].clip.length);
                    HideLandingGears();
                    break;
            }
        }
    }

    /// <summary>
    /// Stops the launch smoke from emitting and removes the particles already in the air.
    /// </summary>
    public void End()
    {
        if (goSmokeLaunch != null)
        {
            goSmokeLaunch.GetComponent<ParticleEmitter>().emit = false;
            goSmokeLaunch.GetComponent<ParticleEmitter>().ClearParticles();
        }
    }

    /// <summary>
    /// Only sets the final state; the colliders were already opened by SetLandingGearDown.
    /// </summary>
    public void GearDown()
    {
        LandingGearState = eGearState.DOWN;
    }

    /// <summary>
    /// The colliders are collapsed here, at the end of retraction, so the wheels keep touching the
    /// ground while the raise animation plays.
    /// </summary>
    public void GearUp()
    {
        HideLandingGears();

        LandingGearState = eGearState.UP;
    }

    /// <summary>
    /// A radius and suspension distance of 0 collapse each wheel collider so it no longer holds the
    /// aircraft up; the lights under the lowered-gear meshes go off and the other mesh set is
    /// shown.
    /// </summary>
    public virtual void HideLandingGears()
    {
        LandingGearVisible = false;
        wheelFront.radius = 0;
        wheelFront.suspensionDistance = 0;

        wheelLeft.radius = 0;
        wheelLeft.suspensionDistance = 0;

        wheelRight.radius = 0;
        wheelRight.suspensionDistance = 0;

        foreach (GameObject gowheelaux in goWheelAux)
        {
            gowheelaux.GetComponent<WheelCollider>().radius = 0;
            gowheelaux.GetComponent<WheelCollider>().suspensionDistance = 0;
        }


        foreach (GameObject gos in goLandingMeshesOn)
        {
            MeshHelper.HideMesh(gos.transform);
            Light[] childrenlights = gos.GetComponentsInChildren<Light>();
            foreach (Light child in childrenlights)
            {
                child.enabled = false;
            }
        }

        foreach (GameObject gos in goLandingMeshesOff)
        {
            MeshHelper.ShowMesh(gos.transform);
        }
    }

    /// <summary>
    /// Sets fixed sizes (front radius 0.2, main and extra wheels 0.3, suspension 0.2), replacing
    /// whatever the prefab had. The normal springs replace any carrier springs set by HookEnabled.
    /// </summary>
    public virtual void ShowLandingGears()
    {
        LandingGearVisible = true;
        wheelFront.radius = 0.2f;
        wheelFront.suspensionDistance = 0.2f;
        wheelLeft.radius = 0.3f;
        wheelLeft.suspensionDistance = 0.2f;
        wheelRight.radius = 0.3f;
        wheelRight.suspensionDistance = 0.2f;
        wheelFront.suspensionSpring = wheelFrontSpring;
        wheelLeft.suspensionSpring = wheelLeftSpring;
        wheelRight.suspensionSpring = wheelRightSpring;

        foreach (GameObject gowheelaux in goWheelAux)
        {
            gowheelaux.GetComponent<WheelCollider>().radius = 0.3f;
            gowheelaux.GetComponent<WheelCollider>().suspensionDistance = 0.2f;
        }


        foreach (GameObject gos in goLandingMeshesOn)
        {
            MeshHelper.ShowMesh(gos.transform);
            Light[] childrenlights = gos.GetComponentsInChildren<Light>();
            foreach (Light child in childrenlights)
            {
                // The gear lights stay off at quality level 0 and are on at any other level.
                if (QualitySettings.GetQualityLevel() == 0)
                    child.enabled = false;
                else
                    child.enabled = true;
            }
        }

        foreach (GameObject gos in goLandingMeshesOff)
        {
            MeshHelper.HideMesh(gos.transform);
        }
    }

    /// <summary>
    /// Ground crash: the normal model stays visible, only the front and right wheel colliders are
    /// turned off, and Stato is set last, after all effects have been switched off.
    /// </summary>
    public virtual void CollisioneTerra()
    {
        CollisionName = "Ground";

        // Removing the FixedJoint frees the aircraft from whatever body it was jointed to, so the
        // body can move on its own.
        FixedJoint fixedJoint = gameObject.GetComponent<FixedJoint>();
        if (fixedJoint != null) Destroy(fixedJoint);

        Level.ActiveLevel.DestroyWeapons();

        goAudioTurbina.GetComponent<AudioSource>().Stop();
        goAudioGear.GetComponent<AudioSource>().Stop();
        Stallo = false;
        goAudioAlarm.GetComponent<AudioSource>().Stop();
        goAudioAlarm2.GetComponent<AudioSource>().Stop();
        goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
        GetComponentInChildren<AircraftMachineGun>().GetComponent<AudioSource>().Stop();

        GetComponent<Rigidbody>().drag = 0.4f;
        GetComponent<Rigidbody>().angularDrag = 0.4f;

        foreach (GameObject gosEngines in goEngines)
        {
            gosEngines.SetActive(false);
        }
        if (goBurnDx != null)
            goBurnDx.SetActive(false);
        if (goBurnSx != null)
            goBurnSx.SetActive(false);


        MeshHelper.HideMesh(goGroundCollision);

        goWheelFront.GetComponent<Collider>().enabled = false;
        goWheelRight.GetComponent<Collider>().enabled = false;

        wingDxTrailRenderer.enabled = false;
        wingSxTrailRenderer.enabled = false;

        // Velocity is written only to a non-kinematic body, where the physics engine uses it.
        if (!GetComponent<Rigidbody>().isKinematic)
            GetComponent<Rigidbody>().velocity = Velocity;

        goAudioCrash.GetComponent<AudioSource>().Play();

        Stato = eAereoState.COLLISIONETERRA;
    }

    /// <summary>
    /// Full destruction: the intact model is swapped for goModelDestroyed, the gear is hidden, the
    /// shadow is turned off and every child rigidbody is released.
    /// </summary>
    public virtual void Collisione(string colliderName)
    {
        CollisionName = colliderName;

        FixedJoint fixedJoint = gameObject.GetComponent<FixedJoint>();
        if (fixedJoint != null) Destroy(fixedJoint);

        Level.ActiveLevel.DestroyWeapons();

        goAudioTurbina.GetComponent<AudioSource>().Stop();
        goAudioGear.GetComponent<AudioSource>().Stop();
        goAudioAlarm.GetComponent<AudioSource>().Stop();
        goAudioAlarm2.GetComponent<AudioSource>().Stop();
        GetComponentInChildren<AircraftMachineGun>().GetComponent<AudioSource>().Stop();
        goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
        HideLandingGears();

        // Found by name across the scene, so any object named "Weapons(Clone)" is destroyed, not
        // only one belonging to this aircraft.
        GameObject goWeapons = GameObject.Find("Weapons(Clone)");
        if (goWeapons != null)
        {
            Destroy(goWeapons);
        }

        Stallo = false;
        GetComponent<Rigidbody>().drag = 0.4f;
        GetComponent<Rigidbody>().angularDrag = 0.4f;

        goModelDestroyed.SetActive(true);
        goModel.SetActive(false);
        Level.ActiveLevel.Shadow.SetActive(false);

        foreach (GameObject gosEngines in goEngines)
        {
            gosEngines.SetActive(false);
        }
        if (goBurnDx != null)
            goBurnDx.SetActive(false);
        if (goBurnSx != null)
            goBurnSx.SetActive(false);

        wingDxTrailRenderer.enabled = false;
        wingSxTrailRenderer.enabled = false;

        // The root is made non-kinematic first, and GetComponentsInChildren includes the root
        // itself, so the root and each free debris body get the aircraft's last velocity.
        GetComponent<Rigidbody>().isKinematic = false;
        Rigidbody[] rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rigidbody in rigidbodies)
        {
            if (!rigidbody.isKinematic)
                rigidbody.velocity = Velocity;
        }

        ParticleEmitter[] goExplosionPM = goExplosion.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter pe in goExplosionPM)
        {
            pe.emit = true;
        }

        goAudioExplosion.GetComponent<AudioSource>().Play();

        // For an ocean hit the ocean's collision surface is lowered, either by the navigator or by
        // moving the BoxCollider centre 6 units down, and the splash is placed at sea level, y =
        // 0.
        if (CollisionName == "Ocean")
        {
            if (RNavigator.ActiveNavigator != null)
            {
                RNavigator.ActiveNavigator.LowerOcean();
            }
            else
            {
                GameObject Ocean = GameObject.Find("Ocean");
                if (Ocean != null)
                {
                    Ocean.GetComponent<BoxCollider>().center = Ocean.GetComponent<BoxCollider>().center + Vector3.down * 6;
                }
            }

            goSplash.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            goSplash.GetComponent<ParticleEmitter>().emit = true;
        }

        Stato = eAereoState.ESPLOSO;
    }

    /// <summary>
    /// Example: Health 500 and Damage 200 leave 300, refresh the health GUI if one exists and play
    /// the metal sound; Damage 600 leaves -100, stores Source as DestroyedBy and calls Collisione
    /// with an empty name.
    /// </summary>
    public virtual void Hit(string Source, int Damage)
    {
        Health -= Damage;

        if (Health <= 0)
        {
            Level.ActiveLevel.DestroyedBy = Source;
            Collisione(string.Empty);
        }
        else
        {
            if (Level.ActiveLevel.Gui.GetComponentInChildren<GUIHealth>())
                Level.ActiveLevel.Gui.GetComponentInChildren<GUIHealth>().UpdateHealth();
            goAudioMetal.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Out of fuel, the Value argument is ignored: power drops to 0, the burners and engine glow go
    /// off, and map mode is closed.
    /// </summary>
    public virtual void SetPotenza(float Value)
    {
        if (FuelLeft <= 0)
        {
            Potenza = 0;
            if (goBurnDx != null)
                goBurnDx.SetActive(false);
            if (goBurnSx != null)
                goBurnSx.SetActive(false);

            if (goEngines.Length > 0)
            {
                // The first engine's tint is read and only its alpha is replaced before it is
                // written to all engines; Renderer.material gives each engine its own material
                // instance.
                Color TintColor = goEngines[0].GetComponent<Renderer>().material.GetColor("_TintColor");
                TintColor = new Color(TintColor.r, TintColor.g, TintColor.b, Potenza);

                foreach (GameObject item in goEngines)
                {
                    item.GetComponent<Renderer>().material.SetColor("_TintColor", TintColor);
                }
            }
            if (Level.ActiveLevel.MapMode) { InputManager.ActiveInputManager.HideMap(); }
            return;
        }

        Potenza = Value;

        // Pitch grows in a straight line from 0.85 at zero power to 1.65 at full power.
        goAudioTurbina.GetComponent<AudioSource>().pitch = 0.85f + (0.8f * Potenza);

        if (goEngines.Length > 0)
        {
            Color TintColor = goEngines[0].GetComponent<Renderer>().material.GetColor("_TintColor");
            TintColor = new Color(TintColor.r, TintColor.g, TintColor.b, Potenza);

            foreach (GameObject item in goEngines)
            {
                item.GetComponent<Renderer>().material.SetColor("_TintColor", TintColor);
            }
        }

        if (Potenza > 0.9f)
        {
            if (goBurnDx != null)
                goBurnDx.SetActive(true);
            if (goBurnSx != null)
                goBurnSx.SetActive(true);
        }
        else
        {
            if (goBurnDx != null)
                goBurnDx.SetActive(false);
            if (goBurnSx != null)
                goBurnSx.SetActive(false);
        }
    }

    /// <summary>
    /// Value is used as the flap angle in degrees; the slats turn the opposite way by one third of
    /// it, so 30 gives -10.
    /// </summary>
    public virtual void SetFlaps(float Value)
    {
        Flaps = Value;

        foreach (GameObject gos in goFlaps)
        {
            gos.transform.localEulerAngles = new Vector3(Value, gos.transform.localEulerAngles.y, gos.transform.localEulerAngles.z);
        }

        foreach (GameObject gos in goSlats)
        {
            gos.transform.localEulerAngles = new Vector3(-Value / 3, gos.transform.localEulerAngles.y, gos.transform.localEulerAngles.z);
        }
    }

    /// <summary>
    /// The two wings get opposite yaw, so one value swings them symmetrically.
    /// </summary>
    public virtual void SetWings(float Value)
    {
        WingsAngle = Value;

        if (goWingDx != null)
        {
            goWingDx.transform.localEulerAngles = new Vector3(goWingDx.transform.localEulerAngles.x, -WingsAngle, goWingDx.transform.localEulerAngles.z);
        }

        if (goWingSx != null)
        {
            goWingSx.transform.localEulerAngles = new Vector3(goWingSx.transform.localEulerAngles.x, WingsAngle, goWingSx.transform.localEulerAngles.z);
        }
    }

    /// <summary>
    /// The wheel colliders open at once, and the clip is set to its raised end and played backward
    /// (speed -1 from normalizedTime 1) toward the lowered pose.
    /// </summary>
    public void SetLandingGearDown()
    {
        ShowLandingGears();
        goAudioGear.GetComponent<AudioSource>().Play();
        goModel.GetComponent<Animation>()["gear"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear"].clip.length);
        goModel.GetComponent<Animation>()["gear"].normalizedTime = 1;
        goModel.GetComponent<Animation>()["gear"].speed = -1;
        goModel.GetComponent<Animation>().CrossFade("gear");
        LandingGearState = eGearState.TODOWN;
        timeGearLeft = 5;
    }

    /// <summary>
    /// Plays the clip forward from the lowered pose; the colliders stay open until GearUp hides
    /// them, and the hook is raised.
    /// </summary>
    public void SetLandingGearUp()
    {
        goAudioGear.GetComponent<AudioSource>().Play();
        goModel.GetComponent<Animation>()["gear"].clip.SampleAnimation(goModel, 0);
        goModel.GetComponent<Animation>()["gear"].normalizedTime = 0;
        goModel.GetComponent<Animation>()["gear"].speed = 1;
        goModel.GetComponent<Animation>().CrossFade("gear");
        LandingGearState = eGearState.TOUP;
        timeGearLeft = 5;
        HookEnabled = false;
    }

    /// <summary>
    /// Only records the state; a subclass can override it to animate the wings.
    /// </summary>
    public virtual void AnimWingsDown()
    {
        WingsState = eGearState.DOWN;
    }

    public virtual void AnimWingsUp()
    {
        WingsState = eGearState.UP;
    }

    /// <summary>
    /// true installs the stiffer carrier springs and lowers the hook to 50 degrees; false only
    /// raises the hook. Neither happens when goHook is null.
    /// </summary>
    public virtual bool HookEnabled
    {
        get
        {
            return hookEnabled;
        }

        set
        {
            hookEnabled = value;

            if (goHook != null)
            {
                if (hookEnabled)
                {
                    wheelFront.suspensionSpring = wheelFrontCarrierSpring;
                    wheelLeft.suspensionSpring = wheelLeftCarrierSpring;
                    wheelRight.suspensionSpring = wheelRightCarrierSpring;


                    goHook.transform.localEulerAngles = new Vector3(50, goHook.transform.localEulerAngles.y, goHook.transform.localEulerAngles.z);
                }
                else
                {
                    goHook.transform.localEulerAngles = new Vector3(0, goHook.transform.localEulerAngles.y, goHook.transform.localEulerAngles.z);
                }
            }
        }
    }

    /// <summary>
    /// Each refuel object has its renderer and collider turned on or off together; missing
    /// components are skipped.
    /// </summary>
    public virtual bool RefuelEnabled
    {
        get
        {
            return refuelEnabled;
        }

        set
        {
            refuelEnabled = value;

            foreach (GameObject goRefuel in goRefuels)
            {
                if (goRefuel != null)
                {
                    if (goRefuel.GetComponent<Renderer>() != null)
                    {
                        goRefuel.GetComponent<Renderer>().enabled = refuelEnabled;
                    }
                    if (goRefuel.GetComponent<Collider>() != null)
                    {
                        goRefuel.GetComponent<Collider>().enabled = refuelEnabled;
                    }
                }
            }
        }
    }

    public virtual void PrepareRefueling(bool enabled)
    {
        RefuelEnabled = enabled;
    }

    /// <summary>
    /// The rotation is set before Translate, so RefuelOffset uses the new orientation. A kinematic
    /// body lets the code place the aircraft directly. The position is snapped only when Refuel is
    /// true.
    /// </summary>
    public virtual void StartRefueling(Vector3 ServerPosition, Vector3 ServerEulerAngles, float ServerSpeed, bool Refuel)
    {
        Stato = eAereoState.REFUELING;
        ControlsDisabled = true;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.eulerAngles = ServerEulerAngles;
        if (Refuel)
        {
            transform.position = ServerPosition;
            transform.Translate(RefuelOffset, Space.Self);
        }
        Velocita = ServerSpeed;
        previousCameraView = Master.CameraView;

        // The camera is forced to view 0 for refueling, and the view in use before is kept in
        // previousCameraView.
        if (Master.CameraView != 0)
        {
            InputManager.ActiveInputManager.ResetView(true);
            Master.CameraView = 0;
        }
        Level.ActiveLevel.SetView(0);
        // ToggleRotation flips a setting, so StopRefueling has to call it once again to undo this.
        Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraSmooth>().ToggleRotation();
    }

    /// <summary>
    /// Physics resumes with the cached Velocity, the refuel parts are hidden, and fuel goes back to
    /// InitialFuel, which includes any external-tank bonus.
    /// </summary>
    public virtual void StopRefueling()
    {
        Stato = eAereoState.INVOLO;
        ControlsDisabled = false;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = Velocity;
        Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraSmooth>().ToggleRotation();
        RefuelEnabled = false;

        if (previousCameraView != 0)
        {
            Master.CameraView = previousCameraView;
        }

        FuelLeft = InitialFuel;
        if (Level.ActiveLevel.Gui.GetComponentInChildren<GUIFuel>() != null)
            Level.ActiveLevel.Gui.GetComponentInChildren<GUIFuel>().UpdateImmediate();

        // Restarts the turbine when it is silent, such as after running out of fuel.
        if (!goAudioTurbina.GetComponent<AudioSource>().isPlaying)
        {
            goAudioTurbina.GetComponent<AudioSource>().Play();
        }
    }

	/// <summary>
	/// Empty in this class; its parameter hides the Vertical field inside the method.
	/// </summary>
	public virtual void SetVertical(bool Vertical) { }

}
