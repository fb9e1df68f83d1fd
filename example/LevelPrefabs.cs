using System;
using System.Collections.Generic;
using UnityEngine;
using static WorldPrefabs;

/// <summary>
/// Placeholder prefabs of the level: the five tutorials, the GUI and the controls, the camera
/// group, the player's F18, its weapons, the tanker, the map pins and the radar's missile mark,
/// and the blank art they bind.
/// </summary>
public static class LevelPrefabs
{
    /// <summary>The layer of the player's jet, which rescue sites count.</summary>
    const int PlayerLayer = 8;

    // Blank art of these prefabs (textures, materials, clips, the gear animation), by folder.
    const string GuiArt = "GUI/Art/";
    const string MapArt = "Map/Art/";
    const string AircraftArt = "Aircrafts/Art/";
    const string WeaponArt = "Weapons/Art/";

    static readonly Type[] Tutorials =
    {
        typeof(Level_Tutorial01), typeof(Level_Tutorial02), typeof(Level_Tutorial03),
        typeof(Level_Tutorial04), typeof(Level_Tutorial05)
    };

    public static void Register()
    {
        EngineHost.RegisterBlankArt(GuiArt, typeof(Texture2D));
        EngineHost.RegisterBlankArt(MapArt, typeof(Material));
        EngineHost.RegisterBlankArt(AircraftArt, typeof(Material));
        EngineHost.RegisterBlankArt(WeaponArt, typeof(Texture2D));

        for (int i = 1; i <= Tutorials.Length; i++)
        {
            string name = string.Format("Mission{0:00}", i);
            Type level = Tutorials[i - 1];
            EngineHost.RegisterPrefab("Levels/" + name, () => new GameObject(name, level));
        }
        EngineHost.RegisterPrefab("GUI/GUI", Gui);
        EngineHost.RegisterPrefab("GUI/GUIControls", GuiControls);
        EngineHost.RegisterPrefab("Cameras/CameraGroup", CameraGroup);
        EngineHost.RegisterPrefab("Aircrafts/F18/F18", () => Jet("F18", typeof(Aircraft_F18)));
        EngineHost.RegisterPrefab("Aircrafts/E767/E767R", Tanker);
        EngineHost.RegisterPrefab("Aircrafts/Shared/MissileMark", () => new GameObject("MissileMark", typeof(MeshRenderer)));
        EngineHost.RegisterPrefab("Weapons/G45", MissileRack);
        EngineHost.RegisterPrefab("Weapons/Bullet", () => Round("Bullet", 900f, 2f, 10));
        EngineHost.RegisterPrefab("Weapons/Flare", () => Round("Flare", 80f, 4f, 0));
        EngineHost.RegisterPrefab("Map/Pins/PinAircraft", PinAircraftPrefab);
        EngineHost.RegisterPrefab("Map/Pins/PinScenarioObjectMoving", PinObjectPrefab);
    }

    // Shapes used throughout (and WorldPrefabs.Child and Box)

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>Blank art of the type, by its path under one of the prefixes registered above.</summary>
    static T Art<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>An AudioSource on the object, with a blank clip under the art folder.</summary>
    static AudioSource Sound(GameObject go, string artFolder, bool loop = false)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Art<AudioClip>(artFolder + go.name);
        source.loop = loop;
        return source;
    }

    static GameObject SoundChild(GameObject parent, string name, bool loop = false)
    {
        GameObject go = Child(parent, name);
        Sound(go, AircraftArt, loop);
        return go;
    }

    static UIButton Button(GameObject parent, string name)
    {
        return Child(parent, name, typeof(UIButton)).GetComponent<UIButton>();
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Child(parent, name, typeof(UILabel)).GetComponent<UILabel>();
    }

    static GameObject GuiText(GameObject parent, string name, Vector3 viewport, params Type[] components)
    {
        GameObject go = Child(parent, name, viewport, typeof(GUIText));
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static GameObject GuiTexture(GameObject parent, string name, Vector3 viewport, string texture)
    {
        GameObject go = Child(parent, name, viewport, typeof(GUITexture));
        go.GetComponent<GUITexture>().texture = Art<Texture2D>(GuiArt + texture);
        return go;
    }

    static GameObject Mesh(GameObject parent, string name, Vector3 localPosition)
    {
        return Child(parent, name, localPosition, typeof(MeshRenderer));
    }

    static GameObject Emitter(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = Child(parent, name, localPosition, typeof(ParticleEmitter));
        go.GetComponent<ParticleEmitter>().emit = false;
        return go;
    }

    // GUI

    /// <summary>
    /// The GUI: GUIManager with its panels, the message line, the radio, the radar button, the
    /// tutorial's landing path and, under InGame, the HUD. InGame starts inactive like the other
    /// panels: its instruments (GUITime, GUIMissile, GUIStall) read the level's aircraft as soon as
    /// they are enabled, and the level makes the aircraft after the GUI; Level.StartMission shows
    /// InGame after the intro.
    /// </summary>
    static GameObject Gui()
    {
        GameObject root = new GameObject("GUI");
        GUIManager manager = root.AddComponent<GUIManager>();

        GameObject inGame = Inactive(Child(root, "InGame"));
        manager.InGame = inGame;
        Hud(inGame, manager);

        manager.GUIMessage = Message(root);

        // Its clips are the radio messages that AudioRadio loads.
        Child(root, "AudioRadio", typeof(AudioSource), typeof(AudioRadio));

        // InitMission switches it off while the level's Awake runs, so it is not under InGame.
        Button(root, "GUIRadarButton").gameObject.AddComponent<GUIRadarButton>();

        GameObject path = Child(root, "LandingPath", typeof(LineRenderer), typeof(LandingPathDraw));
        path.GetComponent<LineRenderer>().enabled = false;

        GameObject paused = Inactive(Child(root, "Paused", typeof(MigPause)));
        paused.GetComponent<MigPause>().TexBackground = Child(paused, "Background", typeof(UITexture)).GetComponent<UITexture>();
        manager.Paused = paused;

        GameObject start = Inactive(Child(root, "Start"));
        manager.Start = start;
        manager.GUIMessageIntro = IntroMessage(start);
        manager.Gameover = Inactive(EndMission(root));

        GameObject destroyedBy = Inactive(Child(root, "DestroyedBy", typeof(MigDestroyedBy)));
        destroyedBy.GetComponent<MigDestroyedBy>().LblDestroyedBy = Label(destroyedBy, "LblDestroyedBy");
        manager.DestroyedBy = destroyedBy;

        GameObject achievements = Inactive(Child(root, "Achievements", typeof(MigAchievements)));
        MigAchievements list = achievements.GetComponent<MigAchievements>();
        list.VariableNames = new string[0];
        list.LblAchievements = Label(achievements, "LblAchievements");
        manager.Achievements = achievements;

        manager.MessageBox = Inactive(Child(root, "MessageBox"));
        manager.Map = Map(root);
        return root;
    }

    /// <summary>The HUD under InGame: the map and view buttons, the tutorial's pointer, the gauges,
    /// the radar, the warnings and the target's label.</summary>
    static void Hud(GameObject inGame, GUIManager manager)
    {
        GameObject mapButton = Child(inGame, "MapButton");
        manager.MapButton = mapButton;
        manager.BtnMap = Button(mapButton, "BtnMap");
        manager.BtnView = Button(inGame, "BtnView");
        manager.DogFightInfo = Child(inGame, "DogFightInfo");

        GameObject indicator = Child(inGame, "GUIIndicator", typeof(GUIIndicator));
        GUIIndicator pointer = indicator.GetComponent<GUIIndicator>();
        pointer.Icons = new Texture[] { Art<Texture2D>(GuiArt + "indicator_tap"), Art<Texture2D>(GuiArt + "indicator_arrow"), Art<Texture2D>(GuiArt + "indicator_button") };
        pointer.enabled = false;

        GameObject gear = GuiTexture(inGame, "GUITextureGear", new Vector3(0.9f, 0.1f, 0f), "gear_down");
        gear.AddComponent<GUITextureGear>().GearUp = Art<Texture2D>(GuiArt + "gear_up");

        GameObject throttle = GuiTexture(inGame, "GUIThrottleSlider", new Vector3(0.1f, 0.5f, 0f), "throttle_slider");
        throttle.AddComponent<GUIThrottleSlider>().Knob = GuiTexture(throttle, "Knob", Vector3.zero, "throttle_knob").transform;

        GameObject health = GuiTexture(inGame, "GUIHealth", new Vector3(0.5f, 0.5f, 0f), "broken1");
        health.GetComponent<GUITexture>().enabled = false;
        GUIHealth broken = health.AddComponent<GUIHealth>();
        broken.Broken1 = Art<Texture2D>(GuiArt + "broken1");
        broken.Broken2 = Art<Texture2D>(GuiArt + "broken2");

        GuiText(inGame, "GUIFuel", new Vector3(0.9f, 0.3f, 0f), typeof(GUIFuel));
        GuiText(inGame, "GUITimeRec", new Vector3(0.5f, 0.8f, 0f), typeof(GUITimeRec)).GetComponent<GUITimeRec>().enabled = false;
        GUITime time = GuiText(inGame, "GUITime", new Vector3(0.5f, 0.95f, 0f), typeof(GUITime)).GetComponent<GUITime>();
        time.GreenMaterial = Art<Material>(GuiArt + "time_green");
        time.RedMaterial = Art<Material>(GuiArt + "time_red");
        GuiText(inGame, "fps", new Vector3(0.02f, 0.98f, 0f), typeof(fps));

        // A hint box that types itself once, when InGame first shows.
        GameObject box = GuiText(inGame, "GUIMessagebox", new Vector3(0.5f, 0.7f, 0f), typeof(GUITexture));
        box.GetComponent<GUIText>().enabled = false;
        box.GetComponent<GUITexture>().texture = Art<Texture2D>(GuiArt + "messagebox");
        box.GetComponent<GUITexture>().enabled = false;
        Sound(box, GuiArt, true);
        GUIMessagebox hint = box.AddComponent<GUIMessagebox>();
        hint.MessageText = "Escape pauses the game. Left Shift picks the next radar target.";
        hint.Delay = 1f;
        hint.Duration = 6f;

        // The needles of the analogue instruments and the compass rose (the artificial horizon
        // is in the jet's cockpit: it takes its parent's attitude).
        Child(inGame, "AnalogicAlt", typeof(AnalogicAlt));
        Child(inGame, "AnalogicSpeed", typeof(AnalogicSpeed));
        Child(inGame, "Compass", typeof(Compass));

        GUIRadar radar = Child(inGame, "GUIRadar", new Vector3(0.85f, 0.2f, 0f), typeof(GUIRadar)).GetComponent<GUIRadar>();
        radar.PointTexture = Art<Texture2D>(GuiArt + "radar_point");
        radar.WayPointTexture = Art<Texture2D>(GuiArt + "radar_waypoint");
        radar.MissileTexture = Art<Texture2D>(GuiArt + "radar_missile");
        radar.RadarRadius = 0.12f;
        radar.RadarRadiusTablet = 0.1f;

        GameObject heading = Child(inGame, "GUIRadarHeading", typeof(GUIRadarHeading));
        GUIRadarHeading marks = heading.GetComponent<GUIRadarHeading>();
        marks.Heading = Mesh(heading, "Heading", Vector3.zero).transform;
        marks.Target = Mesh(heading, "Target", Vector3.zero).transform;
        marks.Target.GetComponent<MeshRenderer>().enabled = false;
        marks.Missiles = Child(heading, "Missiles").transform;
        Child(inGame, "GUIRadarTarget", typeof(MeshRenderer), typeof(GUIRadarTarget));

        // The HUD camera: the flight-path marker is placed in its view.
        GameObject hudCamera = Child(inGame, "HUDCamera", typeof(Camera));
        Child(hudCamera, "hudfpm", new Vector3(0f, 0f, 1f), typeof(MeshRenderer), typeof(hudfpm));

        GameObject targetCamera = Child(inGame, "GUITargetCamera", typeof(Camera), typeof(GUITargetCamera));
        targetCamera.GetComponent<Camera>().enabled = false;
        targetCamera.GetComponent<Camera>().rect = new Rect(0.7f, 0.6f, 0.25f, 0.25f);
        targetCamera.GetComponent<GUITargetCamera>().enabled = false;
        GameObject targetView = Child(inGame, "GUITargetView", typeof(GUITargetView));
        Mesh(targetView, "Frame", Vector3.zero);

        Child(inGame, "GUIMissile", typeof(MeshRenderer), typeof(GUIMissile));
        Child(inGame, "GUIStall", typeof(MeshRenderer), typeof(GUIStall));

        // StateManager.SetTargetName finds the label by its name.
        GameObject labelTarget = Child(inGame, "GUILabelTarget", typeof(GUILabelTarget));
        GuiText(labelTarget, "LabelTarget", new Vector3(0.85f, 0.05f, 0f));
    }

    /// <summary>The message line: its label, background and time bar, and the typing sound. It is
    /// not under InGame, as messages show while the map hides InGame.</summary>
    static GUIMessage Message(GameObject root)
    {
        GameObject go = Inactive(Child(root, "GUIMessage"));
        Sound(go, GuiArt, true);
        GUIMessage message = go.AddComponent<GUIMessage>();
        message.Label = Label(go, "Label");
        message.Background = Child(go, "Background", typeof(UISprite)).GetComponent<UISprite>();
        message.Bar = Child(go, "Bar", typeof(UISprite)).GetComponent<UISprite>();
        return message;
    }

    /// <summary>The intro's message on the Start panel: its label and typing sound.</summary>
    static GUIMessageIntro IntroMessage(GameObject start)
    {
        GameObject go = Inactive(Child(start, "GUIMessageIntro"));
        Sound(go, GuiArt, true);
        GUIMessageIntro intro = go.AddComponent<GUIMessageIntro>();
        intro.Label = Label(go, "Label");
        return intro;
    }

    /// <summary>The end-of-mission panel: result, time, the Next button and the debriefing tab.</summary>
    static GameObject EndMission(GameObject root)
    {
        GameObject go = Child(root, "Gameover", typeof(MigEndMission));
        MigEndMission end = go.GetComponent<MigEndMission>();
        end.LblResult = Label(go, "LblResult");
        end.LblTime = Label(go, "LblTime");
        end.BtnNext = Button(go, "BtnNext").gameObject;
        end.MessageTab = Child(go, "MessageTab");
        end.LblDebriefingMessageText = Label(end.MessageTab, "LblDebriefingMessageText");
        return go;
    }

    /// <summary>
    /// The in-game map screen: its Back and Refuel buttons and MainMap, the orthographic map camera
    /// with MapMove, MapZoom and MapManager, looking at Map1 (the navigator's world image, 1 unit
    /// for its 512 pixels) at z = 0, which holds the pins and the route.
    /// </summary>
    static ViewManagerMapInGame Map(GameObject root)
    {
        GameObject go = Inactive(Child(root, "Map", typeof(ViewManagerMapInGame)));
        ViewManagerMapInGame view = go.GetComponent<ViewManagerMapInGame>();
        view.BtnBack = Button(go, "BtnBack");
        view.BtnRefuel = Button(go, "BtnRefuel");

        GameObject mainMap = Child(go, "MainMap", new Vector3(0f, 0f, -10f), typeof(Camera));
        Camera camera = mainMap.GetComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = view.ActualZoom;
        MapMove move = mainMap.AddComponent<MapMove>();
        MapZoom zoom = mainMap.AddComponent<MapZoom>();
        mainMap.AddComponent<MapManager>();
        view.MainMap = mainMap;
        // The grid behind the map, its tiles kept a steady size on screen as the camera zooms.
        zoom.Background = Child(mainMap, "Background", new Vector3(0f, 0f, 11f), typeof(MeshRenderer));
        zoom.Background.GetComponent<MeshRenderer>().sharedMaterial = Art<Material>(MapArt + "grid");
        zoom.Background.AddComponent<MaterialTilingAutoScale>().RefCamera = camera;

        GameObject map1 = Child(mainMap, "Map1", new Vector3(0f, 0f, 10f), typeof(MeshRenderer));
        map1.GetComponent<MeshRenderer>().sharedMaterial = Art<Material>(MapArt + "world");
        map1.GetComponent<MeshRenderer>().localBounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
        move.Map1 = map1;
        Child(map1, "Pins");
        Child(map1, "MapLines", typeof(LineRenderer), typeof(MapLines));
        return view;
    }

    /// <summary>The aircraft's pin: its icon and the compass with the heading's text.</summary>
    static GameObject PinAircraftPrefab()
    {
        GameObject root = new GameObject("PinAircraft");
        PinAircraft pin = root.AddComponent<PinAircraft>();
        GameObject main = Child(root, "Main");
        pin.Main = main;
        pin.aircraft = new[] { Mesh(main, "Aircraft", Vector3.zero).transform };
        GameObject compass = Mesh(main, "Compass", Vector3.zero);
        pin.compass = compass.transform;
        pin.compassText = Child(compass, "CompassText", new Vector3(0f, 0.1f, 0f), typeof(TextMesh)).transform;
        return root;
    }

    /// <summary>A scenario object's pin: normal, selected (with the distance) and small looks, its
    /// title and description.</summary>
    static GameObject PinObjectPrefab()
    {
        GameObject root = new GameObject("PinScenarioObjectMoving");
        PinScenarioObjectMoving pin = root.AddComponent<PinScenarioObjectMoving>();
        GameObject main = Child(root, "Main");
        pin.Main = main;
        pin.GoNormal = Mesh(main, "Normal", Vector3.zero);
        pin.GoSelected = Inactive(Mesh(main, "Selected", Vector3.zero));
        pin.Distance = Child(pin.GoSelected, "Distance", new Vector3(0f, -0.1f, 0f), typeof(TextMesh)).GetComponent<TextMesh>();
        pin.GoMini = Mesh(main, "Mini", Vector3.zero);
        pin.Title = Child(main, "Title", new Vector3(0f, 0.1f, 0f), typeof(TextMesh));
        pin.Description = Child(main, "Description", new Vector3(0f, 0.06f, 0f), typeof(TextMesh));
        return root;
    }

    // Controls and cameras

    /// <summary>The controls: InputManager, the sliding panel of extra controls, and the active
    /// weapon's ammunition and picture that Level.RefreshWeapon finds by name.</summary>
    static GameObject GuiControls()
    {
        GameObject root = new GameObject("GUIControls", typeof(InputManager));
        GameObject panel = Child(root, "SlidePanelControls", typeof(GUISlidePanelControls));
        string[] controls = { "Flaps", "Gear", "Airbrake", "Hook" };
        for (int i = 0; i < controls.Length; i++)
        {
            GameObject control = Child(panel, "Btn" + controls[i], new Vector3(0f, 0.2f + 0.15f * i, 0f), typeof(GUITexture));
            AnTextureControl button = control.AddComponent<AnTextureControl>();
            button.textureNormal = Art<Texture2D>(GuiArt + "control_" + controls[i].ToLowerInvariant());
            button.textureOn = Art<Texture2D>(GuiArt + "control_" + controls[i].ToLowerInvariant() + "_on");
            button.ScaleFactor = 0.1f;
        }
        GuiText(root, "GUIAmmo", new Vector3(0.8f, 0.1f, 0f));
        Child(root, "GUIWeaponTexture", new Vector3(0.75f, 0.1f, 0f), typeof(GUITexture));
        return root;
    }

    /// <summary>The chase camera group: CameraSmooth follows the jet, CameraTouch zooms its
    /// MainCamera.</summary>
    static GameObject CameraGroup()
    {
        GameObject root = new GameObject("CameraGroup", typeof(CameraSmooth), typeof(CameraTouch));
        GameObject main = Child(root, "MainCamera", typeof(Camera));
        main.tag = "MainCamera";
        return root;
    }

    // The player's jet

    /// <summary>
    /// The F18 (and, of the same shape, the other models: AircraftPrefabs): a 20 t body flown by
    /// Aircraft's model, its origin on the fuselage axis 2 m above the ground when it stands on
    /// its wheels (as the carrier's DeckHeight and the altitude ray expect). The solid belly box
    /// touches down before the "FuseCollider" trigger, so a slow level belly or water landing is
    /// not a crash; the hook's tip drops below the wheels onto the deck's wires; the probe meets
    /// the tanker's "RefuelTrigger".
    /// </summary>
    public static GameObject Jet(string name, Type model)
    {
        GameObject root = new GameObject(name);
        root.layer = PlayerLayer;
        Rigidbody body = root.AddComponent<Rigidbody>();
        body.mass = 20000f;
        // No drag: a level that starts the jet in flight keeps its speed through the intro, when
        // the flight model does not run yet (the take-off steps set the ground's drag).
        body.drag = 0f;
        body.angularDrag = 0.2f;

        Aircraft jet = (Aircraft)root.AddComponent(model);
        jet.MaxPower = 60000f;
        jet.InitialFuel = 12000f;
        jet.ExternalTanksFuel = 5000f;
        jet.FuelBurnFactor = 20f;
        jet.StallSpeed = 80f;
        jet.CoefficienteAerodinamica = 3.4f;
        jet.CoefficientePortanzaFlap = 0f;
        jet.CameraDistance = 18f;
        jet.CameraHeight = 4f;
        jet.LandingGearState = eGearState.DOWN;
        jet.RefuelOffset = new Vector3(0f, -10f, -40f);

        Child(root, "centerofmass", new Vector3(0f, -0.2f, 0.5f));

        jet.goWheelFront = Wheel(root, "WheelFront", new Vector3(0f, -1.7f, 4.5f), 0.2f);
        jet.goWheelLeft = Wheel(root, "WheelLeft", new Vector3(-1.55f, -1.6f, -1f), 0.3f);
        jet.goWheelRight = Wheel(root, "WheelRight", new Vector3(1.55f, -1.6f, -1f), 0.3f);
        jet.goWheelAux = new GameObject[0];

        jet.goWingSxTrailRenderer = Child(root, "TrailWingSx", new Vector3(-6f, 0f, -2f), typeof(TrailRenderer));
        jet.goWingDxTrailRenderer = Child(root, "TrailWingDx", new Vector3(6f, 0f, -2f), typeof(TrailRenderer));
        jet.goWingSxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;
        jet.goWingDxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;

        Model(root, jet);
        jet.goModelDestroyed = Inactive(Child(root, "ModelDestroyed"));

        GameObject fuse = Child(root, "FuseCollider");
        fuse.layer = PlayerLayer;
        Box(fuse, new Vector3(2f, 1.2f, 12f), new Vector3(0f, 0.3f, 0.5f), true);
        // Not crashes: the tanker's boom trigger, where the jet flies when refuelling, and the
        // deck's wires under a tail pitched up at the landing.
        fuse.AddComponent<Collisione>().IgnoreColliders = "RefuelTrigger cavo1 cavo2 cavo3 cavo4";
        GameObject belly = Child(root, "BodyCollider");
        belly.layer = PlayerLayer;
        Box(belly, new Vector3(1.6f, 1.2f, 10f), new Vector3(0f, -0.3f, 0f));
        jet.goGroundCollision = new[] { belly };
        // The wake and spray (AircraftBoatTrail): a trigger just under the belly meets the sea
        // when the jet sits on it.
        GameObject wake = Child(root, "BoatTrail");
        Box(wake, new Vector3(2f, 0.4f, 10f), new Vector3(0f, -0.9f, 0f), true);
        AircraftBoatTrail trail = wake.AddComponent<AircraftBoatTrail>();
        trail.BoatTrail = Emitter(wake, "Wake", new Vector3(0f, -0.9f, -5f));
        trail.BoatTrail1 = Emitter(wake, "SprayLeft", new Vector3(-2f, -0.9f, 0f));
        trail.BoatTrail2 = Emitter(wake, "SprayRight", new Vector3(2f, -0.9f, 0f));
        trail.BoatTrail3 = Emitter(wake, "SprayNose", new Vector3(0f, -0.9f, 4f));

        // The hook hinges at its aft end; at 50° its tip swings down below the wheels.
        jet.goHook = Child(root, "Hook", new Vector3(0f, -0.6f, -8.5f));
        GameObject tip = Child(jet.goHook, "HookTip", new Vector3(0f, 0f, 2f), typeof(Hook));
        Box(tip, new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero, true);

        GameObject probe = Child(root, "RefuelProbe", new Vector3(0.7f, 0.8f, 6f), typeof(MeshRenderer), typeof(Refuel));
        probe.GetComponent<MeshRenderer>().enabled = false;
        Box(probe, new Vector3(0.3f, 0.3f, 1f), Vector3.zero, true).enabled = false;
        jet.goRefuels = new List<GameObject> { probe };

        GameObject audio = Child(root, "Audio");
        jet.goAudioCrash = SoundChild(audio, "AudioCrash");
        jet.goAudioExplosion = SoundChild(audio, "AudioExplosion");
        jet.goAudioTurbina = SoundChild(audio, "AudioTurbina", true);
        jet.goAudioGear = SoundChild(audio, "AudioGear");
        jet.goAudioAlarm = SoundChild(audio, "AudioAlarm", true);
        jet.goAudioAlarm2 = SoundChild(audio, "AudioAlarm2", true);
        jet.goAudioMissileAlarm = SoundChild(audio, "AudioMissileAlarm", true);
        jet.goAudioSkid = SoundChild(audio, "AudioSkid");
        jet.goAudioMetal = SoundChild(audio, "AudioMetal");
        jet.goAudioWings = SoundChild(audio, "AudioWings");

        jet.goExplosion = Child(root, "Explosion");
        Emitter(jet.goExplosion, "Fire", Vector3.zero);
        Emitter(jet.goExplosion, "Smoke", Vector3.zero);
        jet.goSplash = Emitter(root, "Splash", Vector3.zero);
        jet.goSmokeLaunch = Emitter(root, "SmokeLaunch", new Vector3(0f, -1.8f, 0f));

        Child(root, "CockpitCamera", new Vector3(0f, 0.9f, 5f), typeof(Camera));
        Child(root, "InnerCockpitCamera", new Vector3(0f, 0.8f, 4.8f), typeof(Camera), typeof(CameraCockpitTouch));
        Child(Child(root, "Cockpit", new Vector3(0f, 0.6f, 5.5f)), "ArtificialHorizont", typeof(ArtificialHorizont));
        GameObject shadow = Child(root, "Shadow", new Vector3(0f, 5f, 0f), typeof(Projector));
        shadow.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);

        AircraftMachineGun gun = Child(root, "MachineGun", new Vector3(0f, 0.3f, 8f), typeof(AudioSource), typeof(AircraftMachineGun)).GetComponent<AircraftMachineGun>();
        gun.GetComponent<AudioSource>().clip = Art<AudioClip>(AircraftArt + "MachineGun");
        gun.Ammo = 578;
        gun.WeaponName = "Gun";
        gun.Range = 1500f;
        gun.AirEnabled = true;
        gun.GroundEnabled = true;
        gun.WeaponTexture = Art<Texture2D>(WeaponArt + "gun");

        AircraftFlares flares = Child(root, "Flares", new Vector3(0f, -0.5f, -7f), typeof(AudioSource), typeof(AircraftFlares)).GetComponent<AircraftFlares>();
        flares.GetComponent<AudioSource>().clip = Art<AudioClip>(AircraftArt + "Flares");
        flares.WeaponName = "Flares";
        flares.WeaponTexture = Art<Texture2D>(WeaponArt + "flares");
        return root;
    }

    /// <summary>A wheel with the F18's spring; Show/HideLandingGears set its radius.</summary>
    static GameObject Wheel(GameObject root, string name, Vector3 localPosition, float radius)
    {
        GameObject go = Child(root, name, localPosition);
        go.layer = PlayerLayer;
        WheelCollider wheel = go.AddComponent<WheelCollider>();
        wheel.radius = radius;
        wheel.suspensionDistance = 0.2f;
        wheel.suspensionSpring = new JointSpring { spring = 90000f, damper = 9000f, targetPosition = 0.5f };
        return go;
    }

    /// <summary>The model: the gear animation "gear", the gear legs and doors, the engines' glow and
    /// afterburners, the external tank and the moving surfaces.</summary>
    static void Model(GameObject root, Aircraft jet)
    {
        GameObject model = Child(root, "Model", typeof(Animation));
        model.GetComponent<Animation>().AddClip(Art<AnimationClip>(AircraftArt + "F18_gear"), "gear");
        jet.goModel = model;

        GameObject gearFront = Mesh(model, "GearFront", new Vector3(0f, -1f, 4.5f));
        jet.goWheelMeshFront = Mesh(gearFront, "WheelMeshFront", new Vector3(0f, -0.7f, 0f));
        jet.goLandingMeshesOn = new[] { gearFront, Mesh(model, "GearLeft", new Vector3(-1.55f, -1f, -1f)), Mesh(model, "GearRight", new Vector3(1.55f, -1f, -1f)) };
        jet.goLandingMeshesOff = new[] { Mesh(model, "GearDoors", new Vector3(0f, -0.8f, 1f)) };

        Material glow = Art<Material>(AircraftArt + "F18_engine");
        jet.goEngines = new[] { Mesh(model, "EngineSx", new Vector3(-0.6f, 0f, -8f)), Mesh(model, "EngineDx", new Vector3(0.6f, 0f, -8f)) };
        foreach (GameObject engine in jet.goEngines) engine.GetComponent<MeshRenderer>().sharedMaterial = glow;
        jet.goBurnSx = Inactive(Mesh(model, "BurnSx", new Vector3(-0.6f, 0f, -8.5f)));
        jet.goBurnDx = Inactive(Mesh(model, "BurnDx", new Vector3(0.6f, 0f, -8.5f)));
        jet.goExternalTanks = new[] { Mesh(model, "ExternalTank", new Vector3(0f, -1f, 0f)) };

        jet.goWingSx = Child(model, "WingSx", new Vector3(-3f, 0f, -1f));
        jet.goWingDx = Child(model, "WingDx", new Vector3(3f, 0f, -1f));
        jet.goAileronLeft = Mesh(jet.goWingSx, "AileronLeft", new Vector3(-2f, 0f, -1.5f));
        jet.goAileronRight = Mesh(jet.goWingDx, "AileronRight", new Vector3(2f, 0f, -1.5f));
        jet.goFlaps = new[] { Mesh(model, "FlapLeft", new Vector3(-2.5f, 0f, -2.5f)), Mesh(model, "FlapRight", new Vector3(2.5f, 0f, -2.5f)) };
        jet.goSlats = new[] { Mesh(model, "SlatLeft", new Vector3(-3f, 0f, 1f)), Mesh(model, "SlatRight", new Vector3(3f, 0f, 1f)) };
        jet.goRudder = Mesh(model, "Rudder", new Vector3(-1.2f, 2f, -7f));
        jet.goRudderb = Mesh(model, "Rudderb", new Vector3(1.2f, 2f, -7f));
        jet.goRudderV = Mesh(model, "RudderV", new Vector3(-2f, 0f, -7.5f));
        jet.goRudderVb = Mesh(model, "RudderVb", new Vector3(2f, 0f, -7.5f));
        jet.goSpoilersx = new[] { Mesh(model, "Airbrake", new Vector3(0f, 1f, -4f)) };
        jet.goSpoilersxm = new GameObject[0];
        jet.goSpoilersy = new GameObject[0];
        jet.goSpoilersym = new GameObject[0];
    }

    // Weapons and the tanker

    /// <summary>The AGM-45 rack: four missiles under the wings, the level keeps as many as the
    /// weapon set carries; its AudioSource sounds each launch.</summary>
    static GameObject MissileRack()
    {
        GameObject rack = new GameObject("G45");
        Sound(rack, WeaponArt);
        rack.AddComponent<AircraftMissile>().WeaponTexture = Art<Texture2D>(WeaponArt + "G45");
        Vector3[] pylons = { new Vector3(-2.5f, -0.8f, -0.5f), new Vector3(2.5f, -0.8f, -0.5f), new Vector3(-4f, -0.6f, -0.8f), new Vector3(4f, -0.6f, -0.8f) };
        for (int i = 0; i < pylons.Length; i++)
        {
            GameObject missile = Child(rack, "Missile" + (i + 1), pylons[i], typeof(MissileAGM));
            missile.GetComponent<MissileAGM>().Explosion = Inactive(Emitter(missile, "Explosion", Vector3.zero));
        }
        return rack;
    }

    /// <summary>A gun round or a flare: Bullet flies it straight ahead for its life time.</summary>
    static GameObject Round(string name, float speed, float lifeTime, int damage)
    {
        GameObject go = new GameObject(name);
        go.tag = "Bullet";
        Bullet bullet = go.AddComponent<Bullet>();
        bullet.Speed = speed;
        bullet.LifeTime = lifeTime;
        bullet.Damage = damage;
        return go;
    }

    /// <summary>The tanker under the refuelling step's target: the trigger at its boom, where the
    /// F18's probe is when the jet sits at its RefuelOffset.</summary>
    static GameObject Tanker()
    {
        GameObject root = new GameObject("E767R");
        Box(Child(root, "RefuelTrigger", new Vector3(0.7f, -9.2f, -34f)), new Vector3(3f, 3f, 3f), Vector3.zero, true);
        return root;
    }
}
