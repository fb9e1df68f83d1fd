using UnityEngine;

/// <summary>
/// Flight model of the player's jet. FixedUpdate reads the stick (with wind gusts), burns fuel,
/// runs the gear timer and measures the altitude, then runs one Update routine for the state:
/// flight, autopilot, take-off, runway, deck and water landings, ground roll, catapult and
/// refuelling. Speeds are in m/s, Velocita being the forward speed. The wheels tell which surface
/// was touched: an airport (AtterratoIn gets its name), the carrier deck or the sea.
/// </summary>
public class Aircraft : AircraftBase
{
    public float rafficaDuration = 2f;

    protected float raffica;
    protected float rafficaStrength;
    protected float deltaX;
    protected float deltaY;
    protected float deltaXX;
    protected float deltaYY;
    protected float resetTime;
    protected float LowPassFilterFactor = 0.2f;
    protected Rewired.Player player;
    protected Vector3 IphoneAccFiltered;
    protected Vector3 TempRot;
    protected Vector3 wind;
    protected Vector3 windTo;
    protected Vector3 windCurrent;
    protected Vector3 accelChangeVel;
    protected Quaternion lowPassValueq = Quaternion.identity;

    private WheelCollider[] ruote;
    private float quotaAutoPilot;
    private float tempoAtterraggio;
    private float velocitaLancio;

    protected override void Awake()
    {
        base.Awake();
        player = Rewired.ReInput.players.GetPlayer(0);
        ruote = new WheelCollider[] { wheelFront, wheelLeft, wheelRight };
    }

    protected override void Start()
    {
        base.Start();
        // The level's wind blows from SettingsWindDirection, up to 20 m/s, with gusts to match.
        wind = Quaternion.Euler(0f, Level.ActiveLevel.SettingsWindDirection, 0f) * Vector3.back * Level.ActiveLevel.SettingsWind * 20f;
        rafficaStrength = Level.ActiveLevel.SettingsWind * 0.2f;
        quotaAutoPilot = transform.position.y;
        // A jet that starts in flight starts at the speed the level gave it.
        if (Stato == eAereoState.INVOLO)
        {
            GetComponent<Rigidbody>().velocity = transform.forward * Velocita;
        }
    }

    protected virtual void FixedUpdate()
    {
        if (Master.GameState == eGameState.INTRO)
        {
            return;
        }
        wingDxTrailRenderer.enabled = false;
        wingSxTrailRenderer.enabled = false;
        if (raffica > 0f)
        {
            raffica -= Time.deltaTime;
        }
        else
        {
            raffica = Random.Range(0f, 1f) * rafficaDuration;
            deltaX = Random.Range(-1f, 1f) * rafficaStrength;
            deltaY = Random.Range(-1f, 1f) * rafficaStrength;
        }
        if (resetTime <= 0f)
        {
            resetTime = 5f;
            deltaXX = 0f;
            deltaYY = 0f;
        }
        else
        {
            resetTime -= Time.deltaTime;
            deltaXX += deltaX;
            deltaYY += deltaY;
        }
        if (Master.GameState == eGameState.PLAYING && !ControlsDisabled && Master.InputKeyboard && !Master.RemoteControlled)
        {
            if (Master.IsMobile)
            {
                AsseH = Input.GetAxis("Horizontal") + deltaX;
                AsseV = Input.GetAxis("Vertical") + deltaY;
            }
            else
            {
                AsseH = Mathf.Abs(player.GetAxis("Cloche axis X")) * player.GetAxis("Cloche axis X") + deltaX;
                AsseV = Mathf.Abs(player.GetAxis("Cloche axis Y")) * player.GetAxis("Cloche axis Y") + deltaY;
            }
            SetTail();
        }
        SetAirbrake();
        if (FuelLeft > 0f)
        {
            FuelLeft -= Potenza * Time.deltaTime * FuelBurnFactor;
        }
        else if (FuelLeft < 0f)
        {
            FuelLeft = 0f;
            goAudioTurbina.GetComponent<AudioSource>().Stop();
            if (Potenza > 0f)
            {
                SetPotenza(0f);
            }
        }
        if (LandingGearState == eGearState.TODOWN || LandingGearState == eGearState.TOUP)
        {
            timeGearLeft -= Time.deltaTime;
            if (timeGearLeft < 0f)
            {
                if (LandingGearState == eGearState.TODOWN)
                {
                    GearDown();
                }
                if (LandingGearState == eGearState.TOUP)
                {
                    GearUp();
                }
            }
        }
        if (Master.GameState != eGameState.PLAYING)
        {
            switch (Stato)
            {
                case eAereoState.APPONTATO:
                    break;
                case eAereoState.ESPLOSO:
                case eAereoState.COLLISIONETERRA:
                    if (!goSplash.GetComponent<ParticleEmitter>().emit)
                    {
                        if (Velocity.magnitude > 2f && transform.position.y <= 0f)
                        {
                            goSplash.transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                            goSplash.GetComponent<ParticleEmitter>().emit = true;
                        }
                    }
                    else
                    {
                        goSplash.transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                        if (Velocity.magnitude < 2f || transform.position.y > 0f)
                        {
                            goSplash.GetComponent<ParticleEmitter>().emit = false;
                        }
                    }
                    if (goCarrier != null && transform.position.y > 0f && transform.position.y < 30f)
                    {
                        if ((transform.position - goCarrier.transform.position).magnitude < 60f && (goCarrier.GetComponent<Rigidbody>().velocity - GetComponent<Rigidbody>().velocity).magnitude < 7f && gameObject.GetComponents<FixedJoint>().Length == 0)
                        {
                            FixedJoint fixedJoint = gameObject.AddComponent(typeof(FixedJoint)) as FixedJoint;
                            fixedJoint.connectedBody = goCarrierShip.GetComponent<Rigidbody>();
                        }
                    }
                    break;
                default:
                    if (!GetComponent<Rigidbody>().isKinematic)
                    {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }
                    GetComponent<Rigidbody>().AddForce(0f, 9.81f, 0f, ForceMode.Acceleration);
                    break;
            }
        }
        else
        {
            if (altitudeTimeLeft <= 0)
            {
                altitudeTimeLeft = AltitudeUpdateInterval;
                Altitude = transform.position.y;
                Ray ray = new Ray(transform.position + Vector3.down * 2f, Vector3.down);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo, 10000f, 32768))
                {
                    Altitude = transform.position.y - Mathf.Max(0f, hitInfo.point.y);
                }
            }
            else
            {
                altitudeTimeLeft -= Time.deltaTime;
            }
            if (Potenza > 0.9f && goBurnDx != null && goBurnSx != null)
            {
                goBurnDx.transform.localScale = new Vector3(Random.Range(0.8f, 0.85f), Random.Range(0.8f, 0.85f), Random.Range(0.8f, 0.85f));
                goBurnDx.transform.Rotate(new Vector3(0f, Random.Range(0, 360), 0f));
                goBurnSx.transform.localScale = new Vector3(Random.Range(0.8f, 0.85f), Random.Range(0.8f, 0.85f), Random.Range(0.8f, 0.85f));
                goBurnSx.transform.Rotate(new Vector3(0f, Random.Range(0, 360), 0f));
            }
            switch (Stato)
            {
                case eAereoState.INVOLO:
                    if (!AutoPilot)
                    {
                        UpdateVolo();
                    }
                    else
                    {
                        UpdateAutoPilot();
                    }
                    break;
                case eAereoState.DECOLLO:
                    UpdateDecollo();
                    break;
                case eAereoState.APPONTAGGIO:
                    UpdateAppontaggio();
                    break;
                case eAereoState.ATTERRAGGIO:
                    UpdateAtterraggio();
                    break;
                case eAereoState.AMMARAGGIO:
                    UpdateAmmaraggio();
                    break;
                case eAereoState.ATERRA:
                case eAereoState.ATTERRATOBASE:
                case eAereoState.ATTERRATOHANGAR:
                case eAereoState.INPONTE:
                    Altitude = 2f;
                    UpdateTerra();
                    break;
                case eAereoState.INMARE:
                    Altitude = 2f;
                    UpdateMare();
                    break;
                case eAereoState.APPONTATO:
                    Altitude = 2f;
                    UpdateAppontato();
                    break;
                case eAereoState.LANCIO:
                    Altitude = 2f;
                    UpdateLancio();
                    break;
                case eAereoState.LANCIOPRONTO:
                    Altitude = 2f;
                    break;
                case eAereoState.REFUELING:
                    UpdateRefueling();
                    break;
            }
        }
        Vector3 previousVelocity = Velocity;
        Velocity = (transform.position - lastPosition) / Time.deltaTime;
        Accel = Vector3.SmoothDamp(Accel, (Velocity - previousVelocity) / Time.deltaTime, ref accelChangeVel, Time.deltaTime * 10f, 400f);
        lastPosition = transform.position;
    }

    /// <summary>
    /// Manual flight: the stick pitches and rolls the jet (the tilt of a mobile device through
    /// InputManager.PitchYaw, low-pass filtered), a bank turns the nose, then the flight forces.
    /// </summary>
    protected void UpdateVolo()
    {
        if (Master.GameState == eGameState.PLAYING && !ControlsDisabled)
        {
            if (!Master.InputKeyboard || Master.RemoteControlled)
            {
                // The filter is slowed right down on a mode change and recovers in about 2 s.
                LowPassFilterFactor = Mathf.MoveTowards(LowPassFilterFactor, 0.2f, Time.deltaTime * 0.1f);
                lowPassValueq = Quaternion.Slerp(lowPassValueq, Quaternion.Euler(InputManager.ActiveInputManager.PitchYaw / 2f), LowPassFilterFactor);
                IphoneAccFiltered = new Vector3(Mathf.DeltaAngle(0f, lowPassValueq.eulerAngles.x), 0f, Mathf.DeltaAngle(0f, lowPassValueq.eulerAngles.z));
                TempRot.x = IphoneAccFiltered.x + deltaYY;
                TempRot.z = IphoneAccFiltered.z + deltaXX;
                AsseV = Mathf.Clamp(TempRot.x / 15f, -1f, 1f);
                AsseH = Mathf.Clamp(-TempRot.z / 15f, -1f, 1f);
                SetTail();
            }
            // Full authority from stall speed up: 45°/s of pitch and 120°/s of roll.
            float autorita = Mathf.Clamp01(Velocita / StallSpeed) * Time.deltaTime;
            transform.Rotate(AsseV * 45f * SpeedFactorV * autorita, 0f, -AsseH * 120f * SpeedFactorH * autorita, Space.Self);
            float rollio = Mathf.DeltaAngle(0f, transform.eulerAngles.z) * Mathf.Deg2Rad;
            transform.Rotate(0f, -Mathf.Sin(rollio) * 15f * autorita, 0f, Space.World);
        }
        quotaAutoPilot = transform.position.y;
        vola();
        contattoInVolo();
    }

    /// <summary>
    /// Levels the wings and holds the altitude the jet had when the autopilot took over.
    /// </summary>
    protected void UpdateAutoPilot()
    {
        float salita = Mathf.Clamp((quotaAutoPilot - transform.position.y) * 0.2f, -10f, 10f);
        float beccheggio = Mathf.Clamp((GetComponent<Rigidbody>().velocity.y - salita) * 0.5f, -10f, 10f);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(beccheggio, transform.eulerAngles.y, 0f), Time.deltaTime);
        vola();
        contattoInVolo();
    }

    /// <summary>
    /// Just off the ground: flies as in UpdateVolo until 20 m up.
    /// </summary>
    protected void UpdateDecollo()
    {
        UpdateVolo();
        if (Stato == eAereoState.DECOLLO && Altitude > 20f)
        {
            Stato = eAereoState.INVOLO;
        }
    }

    /// <summary>
    /// Hook on a wire: the jet is pulled to the ship's speed at about 3.5 g, then held on the deck.
    /// </summary>
    protected void UpdateAppontaggio()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        Vector3 nave = goCarrier.GetComponent<Rigidbody>().velocity;
        Vector3 relativa = Vector3.MoveTowards(rb.velocity - nave, Vector3.zero, 35f * Time.deltaTime);
        rb.velocity = nave + relativa;
        Velocita = Vector3.Dot(relativa, transform.forward);
        if (relativa.magnitude < 1f)
        {
            rb.isKinematic = true;
            transform.parent = goCarrierShip.transform;
            transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
            transform.localPosition = new Vector3(transform.localPosition.x, goCarrier.GetComponent<Carrier>().DeckHeight, transform.localPosition.z);
            Velocita = 0f;
            Stato = eAereoState.APPONTATO;
        }
    }

    /// <summary>
    /// Landing roll: as on the ground, and after a second on the wheels the jet is on the ground.
    /// </summary>
    protected void UpdateAtterraggio()
    {
        UpdateTerra();
        tempoAtterraggio -= Time.deltaTime;
        if (Stato == eAereoState.ATTERRAGGIO && tempoAtterraggio <= 0f)
        {
            Stato = eAereoState.ATERRA;
        }
    }

    /// <summary>
    /// Water landing run: the sea slows the jet down; below 10 m/s it floats.
    /// </summary>
    protected void UpdateAmmaraggio()
    {
        galleggia();
        if (Velocita < 10f)
        {
            Stato = eAereoState.INMARE;
        }
    }

    /// <summary>
    /// On the wheels (runway, ground or deck): nose-wheel steering with AsseH, wheel brakes with
    /// AirBrake, thrust against rolling and air resistance, rotation with AsseV above stall speed,
    /// lift once rotated. Without wheel contact for 0.3 s the jet takes off; stopped for
    /// timeStopLeft at an airport it has landed there (in a hangar when the ground is tagged
    /// "Hangar").
    /// </summary>
    protected void UpdateTerra()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        impostaStallo(false);
        rb.drag = 0f;
        rb.angularVelocity = Vector3.zero;
        Collider suolo = ruoteATerra();
        Vector3 fondo = (Stato == eAereoState.INPONTE && goCarrier != null) ? goCarrier.GetComponent<Rigidbody>().velocity : Vector3.zero;
        Vector3 relativa = rb.velocity - fondo;
        Velocita = Vector3.Dot(relativa, transform.forward);

        float sterzo = 10f + Mathf.Max(0f, 40f * (StallSpeed - Velocita) / StallSpeed);
        if (Master.InputKeyboard && !Master.RemoteControlled)
        {
            wheelFront.steerAngle = AsseH * sterzo;
        }
        else
        {
            wheelFront.steerAngle = -InputManager.ActiveInputManager.YawNoSens / 90f * sterzo;
        }
        goWheelMeshFront.transform.localEulerAngles = new Vector3(goWheelMeshFront.transform.localEulerAngles.x, wheelFront.steerAngle / 2f, goWheelMeshFront.transform.localEulerAngles.z);
        wheelFront.brakeTorque = 150f * AirBrake;
        wheelLeft.brakeTorque = 150f * AirBrake;
        wheelRight.brakeTorque = 150f * AirBrake;
        transform.Rotate(0f, wheelFront.steerAngle * Mathf.Clamp(Velocita / 10f, -1f, 1f) * 0.6f * Time.deltaTime, 0f, Space.World);

        // The nose comes up only above stall speed, at most 15°; slower, it settles on the nose wheel.
        float beccheggio = Mathf.DeltaAngle(0f, transform.eulerAngles.x);
        if (Velocita > StallSpeed)
        {
            beccheggio = Mathf.Clamp(beccheggio + AsseV * 10f * SpeedFactorV * Time.deltaTime, -15f, 0f);
        }
        else
        {
            beccheggio = Mathf.MoveTowards(beccheggio, 0f, 5f * Time.deltaTime);
        }
        transform.eulerAngles = new Vector3(beccheggio, transform.eulerAngles.y, 0f);

        // Rolling resistance 10000 N plus the brakes (up to 6 m/s²) slow the jet down to a stop;
        // the tyres do not slide sideways.
        Resistenza = Velocita * Velocita * CoefficienteAerodinamica * 0.2f + 10000f + AirBrake * 6f * rb.mass;
        Accelerazione = (MaxPower * spinta() - Resistenza) / rb.mass;
        float frenata = Resistenza / rb.mass * Time.deltaTime;
        float nuova = Velocita + MaxPower * spinta() / rb.mass * Time.deltaTime;
        nuova = (nuova > 0f) ? Mathf.Max(0f, nuova - frenata) : Mathf.Min(0f, nuova + frenata);
        rb.velocity = fondo + relativa - transform.right * Vector3.Dot(relativa, transform.right) + transform.forward * (nuova - Velocita);
        // The wings lift only once the nose is raised, across the level flight path of the roll.
        Portanza = (beccheggio < 0f) ? portanza() : 0f;
        rb.AddForce(Vector3.up * Portanza, ForceMode.Acceleration);

        if (wheelTouchesTimeLeft < 0f)
        {
            if (wheelTouches == 0 && !Agganciato && Master.GameState == eGameState.PLAYING)
            {
                Stato = eAereoState.DECOLLO;
                return;
            }
            wheelTouchesTimeLeft = 0.3f;
            wheelTouches = 0;
        }
        else
        {
            wheelTouchesTimeLeft -= Time.deltaTime;
        }

        if (Stato == eAereoState.ATERRA || Stato == eAereoState.ATTERRATOBASE || Stato == eAereoState.ATTERRATOHANGAR)
        {
            if (!fermo())
            {
                Stato = eAereoState.ATERRA;
            }
            else if (Stato == eAereoState.ATERRA && suolo != null)
            {
                string nome = aeroporto(suolo);
                if (suolo.CompareTag("Hangar"))
                {
                    AtterratoIn = suolo.gameObject.name;
                    Stato = eAereoState.ATTERRATOHANGAR;
                }
                else if (nome != string.Empty)
                {
                    AtterratoIn = nome;
                    Stato = eAereoState.ATTERRATOBASE;
                }
            }
        }
    }

    /// <summary>
    /// Floating on the sea; stopped for timeStopLeft the water landing is over.
    /// </summary>
    protected void UpdateMare()
    {
        galleggia();
        if (fermo())
        {
            Stato = eAereoState.AMMARATO;
        }
    }

    /// <summary>
    /// Landed on the deck: held on the ship.
    /// </summary>
    protected void UpdateAppontato()
    {
        impostaStallo(false);
        GetComponent<Rigidbody>().isKinematic = true;
        Velocita = 0f;
    }

    /// <summary>
    /// Catapult stroke: 50 m/s² along the deck on top of the ship's speed, until 1.4 × StallSpeed,
    /// when the jet flies off.
    /// </summary>
    protected void UpdateLancio()
    {
        Vector3 nave = goCarrier.GetComponent<Rigidbody>().velocity;
        velocitaLancio += 50f * Time.deltaTime;
        transform.position += (nave + transform.forward * velocitaLancio) * Time.deltaTime;
        Velocita = Vector3.Dot(nave, transform.forward) + velocitaLancio;
        if (Velocita > StallSpeed * 1.4f)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            rb.isKinematic = false;
            rb.velocity = nave + transform.forward * velocitaLancio;
            Stato = eAereoState.INVOLO;
        }
    }

    /// <summary>
    /// Linked to the tanker: flies on at the tanker's speed and heading, keeping the formation.
    /// </summary>
    protected void UpdateRefueling()
    {
        impostaStallo(false);
        transform.position += transform.forward * Velocita * Time.deltaTime;
    }

    /// <summary>
    /// Hook.cs: the hook caught wire number Cavo.
    /// </summary>
    public void AgganciatoCavo(int Cavo)
    {
        WireNumber = Cavo;
        Agganciato = true;
        Stato = eAereoState.APPONTAGGIO;
    }

    /// <summary>
    /// Puts the jet on the carrier's catapult, held to the ship, ready for SetLancio.
    /// </summary>
    public void SetLancioPronto()
    {
        Carrier carrier = goCarrier.GetComponent<Carrier>();
        GetComponent<Rigidbody>().isKinematic = true;
        Agganciato = false;
        transform.parent = goCarrierShip.transform;
        transform.rotation = carrier.Catapult.rotation;
        transform.position = carrier.Catapult.position;
        transform.localPosition = new Vector3(transform.localPosition.x, carrier.DeckHeight, transform.localPosition.z);
        lastPosition = transform.position;
        Velocita = 0f;
        Stato = eAereoState.LANCIOPRONTO;
    }

    /// <summary>
    /// Fires the catapult from LANCIOPRONTO.
    /// </summary>
    public void SetLancio()
    {
        if (Stato != eAereoState.LANCIOPRONTO)
        {
            return;
        }
        transform.parent = null;
        velocitaLancio = 0f;
        if (goSmokeLaunch != null)
        {
            goSmokeLaunch.GetComponent<ParticleEmitter>().emit = true;
            Invoke("End", 3f);
        }
        Stato = eAereoState.LANCIO;
    }

    public void SetPosition(Vector3 Position)
    {
        transform.position = Position;
        lastPosition = Position;
    }

    public override ObjectFrame RecordReplayFrame()
    {
        ObjectFrame frame = base.RecordReplayFrame();
        ObjectFrameAircraft result = new ObjectFrameAircraft();
        result.Position = frame.Position;
        result.EulerAngles = frame.EulerAngles;
        result.Events = frame.Events;
        result.StatoAereo = Stato;
        result.AsseH = AsseH;
        result.AsseV = AsseV;
        result.Potenza = Potenza;
        result.Airbrake = AirBrake;
        result.CameraGroupPosition = Level.ActiveLevel.CameraGroup.transform.position;
        result.CameraGroupEulerAngles = Level.ActiveLevel.CameraGroup.transform.eulerAngles;
        result.HookVisible = HookEnabled;
        result.RefuelVisible = RefuelEnabled;
        result.GearState = LandingGearState;
        result.WingsAngle = WingsAngle;
        result.Flaps = Flaps;
        return result;
    }

    /// <summary>
    /// Share of MaxPower the engines give: 0.8 at sea level to 1 at AltTang, then less, none
    /// 6000 m above it.
    /// </summary>
    private float spinta()
    {
        if (Altitude < AltTang)
        {
            return Potenza * (0.8f + 0.2f * (Altitude / AltTang));
        }
        return Mathf.Max(0f, Potenza * (1f - (Altitude - AltTang) / 6000f));
    }

    /// <summary>
    /// Lift in m/s²: a full g (plus the flaps' share) from 1.4 × StallSpeed, none at stall speed
    /// or below.
    /// </summary>
    private float portanza()
    {
        if (Velocita >= StallSpeed * 1.4f)
        {
            return 9.81f + CoefficientePortanzaFlap;
        }
        float livello = Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * Mathf.Cos(transform.eulerAngles.z * Mathf.Deg2Rad);
        return Mathf.Max(0f, (9.81f + CoefficientePortanzaFlap) * ((Velocita - StallSpeed) / (StallSpeed * 0.4f)) * (1f - livello * 0.1f));
    }

    /// <summary>
    /// Flight forces: thrust and drag along the nose, lift along the wings' up, the flight path
    /// turning to the nose as far as the wings lift and the nose into the flight path as far as
    /// they do not (a stall drops the nose). Wind, and wing-tip trails above 3 g.
    /// </summary>
    private void vola()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.drag = 0f;
        rb.angularVelocity = Vector3.zero;
        Vector3 v = rb.velocity;
        Velocita = Vector3.Dot(v, transform.forward);
        float coefficiente = CoefficienteAerodinamica + 35f * AirBrake + ((LandingGearState == eGearState.DOWN) ? 4f : 0f);
        Portanza = portanza();
        Resistenza = v.sqrMagnitude * coefficiente * 0.2f;
        Accelerazione = (MaxPower * spinta() - Resistenza) / rb.mass;
        float presa = Mathf.Clamp01(Portanza / 9.81f);
        rb.velocity = v - (v - transform.forward * Velocita) * Mathf.Clamp01(presa * 3f * Time.deltaTime);
        rb.AddForce(transform.forward * Accelerazione, ForceMode.Acceleration);
        rb.AddForce(transform.up * Portanza, ForceMode.Acceleration);
        if (v.sqrMagnitude > 1f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v, transform.up), (1f - presa) * 2f * Time.deltaTime);
        }
        impostaStallo(Velocita < StallSpeed);

        windTo = (Altitude > 50f) ? wind : (wind / 10f);
        windCurrent = Vector3.Lerp(windCurrent, windTo, Time.deltaTime);
        transform.position += windCurrent * Time.deltaTime;

        bool scie = Accel.magnitude > 3f * 9.81f;
        wingDxTrailRenderer.enabled = scie;
        wingSxTrailRenderer.enabled = scie;
    }

    /// <summary>
    /// Touching down on the wheels from flight: on the deck (INPONTE) or a runway or the ground
    /// (ATTERRAGGIO, AtterratoIn = the airport). Into the sea, too fast, sinking faster than
    /// 10 m/s or banked over 30° it is a crash.
    /// </summary>
    private void contattoInVolo()
    {
        Collider suolo = ruoteATerra();
        if (suolo == null)
        {
            return;
        }
        bool ponte = goCarrier != null && suolo.transform.IsChildOf(goCarrier.transform);
        float limite = ponte ? MaxCarrierLandingSpeed : MaxLandingSpeed;
        if (suolo.gameObject.name == "Ocean" || Velocita > limite || Velocity.y < -10f || Mathf.Abs(Mathf.DeltaAngle(0f, transform.eulerAngles.z)) > 30f)
        {
            Collisione(suolo.gameObject.name);
            return;
        }
        goAudioSkid.GetComponent<AudioSource>().Play();
        wheelTouchesTimeLeft = 0.3f;
        if (ponte)
        {
            Stato = eAereoState.INPONTE;
        }
        else
        {
            AtterratoIn = aeroporto(suolo);
            tempoAtterraggio = 1f;
            Stato = eAereoState.ATTERRAGGIO;
        }
    }

    /// <summary>
    /// Whichever FixedUpdate runs (Aircraft_HAR's replaces this class's), the wheels on the ground
    /// are counted for the ground paths' take-off check, and a hovering jet (Vertical) that comes
    /// down onto them touches down as from flight.
    /// </summary>
    private void Update()
    {
        if (ruoteATerra() != null && Vertical && Stato == eAereoState.INVOLO && Master.GameState == eGameState.PLAYING)
        {
            contattoInVolo();
        }
    }

    /// <summary>
    /// The body itself came to rest on something in flight, not on the wheels: slow and level on
    /// the sea it is a water landing, slow and level on the ground a belly landing, else a crash.
    /// </summary>
    private void OnCollisionEnter()
    {
        if (Master.GameState != eGameState.PLAYING || (Stato != eAereoState.INVOLO && Stato != eAereoState.DECOLLO))
        {
            return;
        }
        foreach (WheelCollider ruota in ruote)
        {
            if (ruota.isGrounded)
            {
                return;
            }
        }
        RaycastHit hit;
        string suolo = Physics.Raycast(new Ray(transform.position, Vector3.down), out hit, 20f) ? hit.collider.gameObject.name : string.Empty;
        bool livellato = Mathf.Abs(Mathf.DeltaAngle(0f, transform.eulerAngles.z)) < 30f && Mathf.Abs(Mathf.DeltaAngle(0f, transform.eulerAngles.x)) < 20f;
        if (suolo == "Ocean" && Velocita < MaxWaterLandingSpeed && livellato)
        {
            Stato = eAereoState.AMMARAGGIO;
        }
        else if (suolo != "Ocean" && Velocita < MaxLandingSpeed && livellato)
        {
            CollisioneTerra();
        }
        else
        {
            Collisione(suolo);
        }
    }

    /// <summary>
    /// Counts the wheels on the ground into wheelTouches and gives what one of them stands on.
    /// </summary>
    private Collider ruoteATerra()
    {
        Collider suolo = null;
        WheelHit hit;
        foreach (WheelCollider ruota in ruote)
        {
            if (ruota.GetGroundHit(out hit))
            {
                wheelTouches++;
                suolo = hit.collider;
            }
        }
        return suolo;
    }

    /// <summary>
    /// The airport (its Ident) that a ground collider belongs to, or empty.
    /// </summary>
    private string aeroporto(Collider suolo)
    {
        if (RNavigator.ActiveNavigator == null)
        {
            return string.Empty;
        }
        for (Transform t = suolo.transform; t != null; t = t.parent)
        {
            string nome = t.name;
            if (RNavigator.ActiveNavigator.Airports.Exists(a => a.Ident == nome))
            {
                return nome;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Moving on the water: thrust against the sea's drag, wings levelled.
    /// </summary>
    private void galleggia()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        impostaStallo(false);
        rb.drag = 0f;
        rb.angularVelocity = Vector3.zero;
        Velocita = Vector3.Dot(rb.velocity, transform.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, transform.eulerAngles.y, 0f), 2f * Time.deltaTime);
        Resistenza = (Velocita * Velocita * 0.01f + 1f) * rb.mass;
        Accelerazione = (MaxPower * spinta() - Resistenza) / rb.mass;
        Velocita = Mathf.Max(0f, Velocita + Accelerazione * Time.deltaTime);
        rb.velocity = transform.forward * Velocita + Vector3.up * rb.velocity.y;
    }

    /// <summary>
    /// True once the jet has stood still for timeStopLeft (1.7 s).
    /// </summary>
    private bool fermo()
    {
        if (Mathf.Abs(Velocita) > 1f)
        {
            timeStopLeft = 1.7f;
            return false;
        }
        timeStopLeft -= Time.deltaTime;
        return timeStopLeft <= 0f;
    }

    private void impostaStallo(bool stallo)
    {
        if (stallo == Stallo)
        {
            return;
        }
        Stallo = stallo;
        if (stallo)
        {
            goAudioAlarm.GetComponent<AudioSource>().Play();
        }
        else
        {
            goAudioAlarm.GetComponent<AudioSource>().Stop();
        }
    }
}
