/*
 * Turns the running game into text lines, printing an item only when its value changes. Print is
 * called once per frame; Show compares each keyed value with the last one recorded and writes a
 * timestamped line through Line. The level, HUD and menu sections read the components directly,
 * some private fields through reflection. Counters mark how far the growing URL and analytics
 * lists have been printed. Telemetry and HUD readings print once per whole second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// A text print of what the screen shows: a line for each change that a player would see (scene,
/// level, step and its message, radio clip, indicator, aircraft state, gear, flaps, throttle,
/// panels, HUD warnings, result), a telemetry line and a line of the HUD's readings each second.
/// </summary>
public class Screenshot
{
    /// <summary>
    /// GetField returns null if a field is renamed, and then GetValue throws when the line is
    /// printed.
    /// </summary>
    static readonly FieldInfo messageText = typeof(GUIMessage).GetField("messageText", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo introText = typeof(GUIMessageIntro).GetField("messageText", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo altimeter = typeof(AnalogicAlt).GetField("currentAltitude", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo airspeed = typeof(AnalogicSpeed).GetField("currentSpeed", BindingFlags.Instance | BindingFlags.NonPublic);
    /// <summary>
    /// Indexed by Master.CameraView, so only values 0 to 2 are valid.
    /// </summary>
    static readonly string[] views = { "outside", "cockpit", "inner cockpit" };
    /// <summary>
    /// Each name must be a public GameObject field of GUIManager; PrintLevel reads them by
    /// reflection.
    /// </summary>
    static readonly string[] panels = { "InGame", "Paused", "Start", "Gameover", "MessageBox", "DestroyedBy", "Achievements" };

    /// <summary>
    /// The last value recorded per key, null included, so an item that hides and reappears prints
    /// again.
    /// </summary>
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// Starts at -1 so the very first Print, in second 0, already emits telemetry.
    /// </summary>
    int lastSecond = -1;
    int analyticsShown;
    int urlsShown;

    void Show(string what, string value)
    {
        // A throttle of "0.50" on two frames prints once; a first null value is stored silently.
        if (shown.TryGetValue(what, out string before) && before == value) return;
        shown[what] = value;
        // Null means nothing to show: it is recorded but never printed.
        if (value != null) Line(what + " " + value);
    }

    static void Line(string text)
    {
        // The time is right-aligned in six characters: 3.2 prints as "  3.20s:".
        Console.WriteLine(string.Format("{0,6:0.00}s: {1}", Time.realtimeSinceStartup, text));
    }

    public void Print()
    {
        Show("scene", EngineHost.ActiveScene);
        Level level = Level.ActiveLevel;
        if (level != null)
            PrintLevel(level);
        // Frame 0 is skipped, so the menu prints only after the first engine step.
        if (EngineHost.ActiveScene == "menu" && Time.frameCount > 0)
            PrintMenu();
        // Prints only entries added since the previous call.
        while (urlsShown < EngineHost.OpenedUrls.Count)
            Line("url " + EngineHost.OpenedUrls[urlsShown++]);
        while (analyticsShown < GameAnalytics.Events.Count)
            Line("analytics " + GameAnalytics.Events[analyticsShown++]);
        // Time summed from 0.02 s steps can land just below a whole second, such as 0.99999; the
        // small nudge makes it count as 1.
        int second = (int)(Time.realtimeSinceStartup + 1e-4f);
        if (second != lastSecond)
        {
            lastSecond = second;
            if (level != null && level.ActiveAircraft != null)
            {
                Line(Telemetry(level));
                // HUD readings print only once the level clock has started and the in-game panel
                // is visible.
                if (level.Gui != null && level.LevelTime > 0f && level.Gui.GetComponent<GUIManager>().InGame.activeSelf) Line(Hud(level));
            }
        }
    }

    void PrintLevel(Level level)
    {
        Show("level", level.name);
        Show("game", Master.GameState + (Master.Paused ? " paused" : string.Empty));
        // Null when no step is active, so the next step prints even with the same index.
        Show("step", level.CurrentStep != null ? level.CurrentStepIndex + " " + level.CurrentStep.GetType().Name : null);
        GUIManager gui = level.Gui != null ? level.Gui.GetComponent<GUIManager>() : null;
        if (gui != null)
        {
            GUIMessage message = gui.GUIMessage;
            Show("message", message.gameObject.activeInHierarchy ? (string)messageText.GetValue(message) : null);
            foreach (string panel in panels)
            {
                GameObject go = (GameObject)typeof(GUIManager).GetField(panel).GetValue(gui);
                Show("panel " + panel, go.activeSelf ? "shown" : "hidden");
            }
            Show("panel Map", gui.Map.gameObject.activeSelf ? "shown" : "hidden");
            // The map and its pins print only while the map panel is shown.
            MapMove map = gui.Map.gameObject.activeSelf ? MapManager.ActiveMapManager.MapMove : null;
            Show("map", map != null ? string.Format("zoom {0:0.00} centre {1:0.00} {2:0.00}", map.GetComponent<Camera>().orthographicSize, map.CurrentPosition.y, map.CurrentPosition.x) : null);
            foreach (PinBase pin in map != null ? map.Map1.GetComponentsInChildren<PinBase>() : new PinBase[0])
                Show("pin " + pin.MapPin.Id, string.Format("{0:0.00} {1:0.00} ", pin.MapPin.Latitude, pin.MapPin.Longitude) + string.Join(" ", pin.Main.GetComponentsInChildren<Transform>().Where(t => t.parent == pin.Main.transform).Select(t => t.name).Concat(pin.GetComponentsInChildren<TextMesh>().Select(t => t.text))));
            MigEndMission end = gui.Gameover.GetComponent<MigEndMission>();
            Show("result", gui.Gameover.activeSelf ? end.LblResult.text : null);
            Show("debriefing", gui.Gameover.activeSelf && end.LblDebriefingMessageText.gameObject.activeSelf ? end.LblDebriefingMessageText.text : null);
            AudioSource radio = level.Gui.GetComponentInChildren<AudioRadio>(true).GetComponent<AudioSource>();
            Show("radio", radio.isPlaying && radio.clip != null ? radio.clip.name : null);
            GUIIndicator indicator = level.Gui.GetComponentInChildren<GUIIndicator>(true);
            Show("indicator", indicator.enabled ? string.Format("at ({0:0.00}, {1:0.00})", indicator.transform.position.x, indicator.transform.position.y) : "off");
            PrintHud(level, gui);
        }
        Aircraft aircraft = level.ActiveAircraft;
        if (aircraft == null) return;
        Show("aircraft", aircraft.Stato.ToString());
        Show("gear", aircraft.LandingGearState.ToString());
        Show("flaps", aircraft.Flaps.ToString("0"));
        Show("throttle", aircraft.Potenza.ToString("0.00"));
        Show("weapon", level.ActiveAircraftWeaponName);
        RNavigator world = RNavigator.ActiveNavigator;
        // Reads the splat texture of terrain part [1, 1].
        Show("world", string.Format("{0} tiles {1},{2} window {3},{4} ground {5}", world.Polar ? "polar" : "mercator", world.quadroStartx / 256, world.quadroStarty / 256, world.pxstartx, world.pxstarty, world.terrainPart[1, 1].PartData.splatPrototypes[0].texture.name));
        // Unity's bool conversion skips destroyed elements.
        Show("elements", string.Join(" ", world.InstantiatedElements.Where(e => e).Select(e => e.name)));
        Transform layer1 = world.CloudsLayer1Transform, layer2 = world.CloudsLayer2Transform;
        // Layer materials and heights print only while the first cloud layer is active.
        Show("weather", string.Format("clouds {0} layers {1} ocean {2} rain {3}", world.GetComponentsInChildren<RandomClouds>().Length,
            layer1.gameObject.activeSelf ? string.Format("{0} at {1:0}, {2} at {3:0}", layer1.GetComponent<Renderer>().sharedMaterial.name, layer1.localPosition.y, layer2.GetComponent<Renderer>().sharedMaterial.name, layer2.localPosition.y) : "none",
            world.Ocean.GetComponent<Renderer>().sharedMaterial.name, WeatherSet.ActiveWeatherSet.Rain.activeSelf ? "on" : "off"));
    }

    /// <summary>The HUD's view, pause background, intro and hint boxes, target label, warnings,
    /// glass, gear panel, target view and clock colour, when they change.</summary>
    void PrintHud(Level level, GUIManager gui)
    {
        GameObject hud = level.Gui;
        Show("view", views[Master.CameraView]);
        Show("pause background", gui.Paused.activeSelf ? gui.Paused.GetComponent<MigPause>().TexBackground.alpha.ToString("0.0") : null);
        Show("intro", gui.GUIMessageIntro.gameObject.activeInHierarchy ? (string)introText.GetValue(gui.GUIMessageIntro) : null);
        GUIText box = hud.GetComponentInChildren<GUIMessagebox>(true).GetComponent<GUIText>();
        // While the typing sound plays the value is null, so the box prints once typed instead of
        // on each partial frame; newlines become " / " to keep one line.
        Show("message box", !box.enabled ? "hidden" : box.GetComponent<AudioSource>().isPlaying ? null : box.text.Trim().Replace("\n", " / "));
        Show("target label", Master.FindGO(hud, "LabelTarget").GetComponent<GUIText>().text);
        Show("target view", hud.GetComponentInChildren<GUITargetView>(true).enabled && gui.InGame.activeSelf ? "shown" : "hidden");
        Show("radar blip", Seen(hud.GetComponentInChildren<GUIRadarHeading>(true).Target.GetComponent<Renderer>()) ? "shown" : "hidden");
        Show("stall warning", Seen(hud.GetComponentInChildren<GUIStall>(true).GetComponent<Renderer>()) ? "on" : "off");
        Show("missile warning", Seen(hud.GetComponentInChildren<GUIMissile>(true).GetComponent<Renderer>()) ? "on" : "off");
        if (level.ActiveAircraft != null)
            Show("missile alarm", level.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().isPlaying ? "on" : "off");
        GUITexture glass = hud.GetComponentInChildren<GUIHealth>(true).GetComponent<GUITexture>();
        Show("health glass", glass.enabled ? glass.texture.name : "clear");
        // Splitting at 0.5 gives two states, so a fading panel prints at most once per crossing.
        Show("gear panel", hud.GetComponentInChildren<GUITextureGear>(true).CurrentAlpha > 0.5f ? "shown" : "faint");
        Material clock = hud.GetComponentInChildren<GUITime>(true).GetComponent<GUIText>().material;
        Show("clock colour", clock != null ? clock.name : null);
    }

    static bool Seen(Renderer renderer)
    {
        // Both the renderer and its object's whole hierarchy must be active.
        return renderer.enabled && renderer.gameObject.activeInHierarchy;
    }

    /// <summary>What the HUD's instruments read: altimeter and airspeed needles, compass card,
    /// horizon, flight-path marker, radar distance and bearing, clock, fuel and frame rate.</summary>
    static string Hud(Level level)
    {
        GameObject hud = level.Gui;
        GUIRadar radar = hud.GetComponentInChildren<GUIRadar>(true);
        float horizon = level.ActiveAircraft.GetComponentInChildren<ArtificialHorizont>(true).transform.eulerAngles.x;
        Vector3 fpm = hud.GetComponentInChildren<hudfpm>(true).transform.localPosition;
        // A card angle y of 90 reads 270 and 0 reads 0; a horizon of 350 reads -10; a radar angle
        // of -30 becomes ((-30 % 360) + 360) % 360 = 330.
        return string.Format("hud altimeter {0:0}ft airspeed {1:0}kt compass {2:000} horizon {3:0} fpm ({4:0.00}, {5:0.00}) radar {6} clock {7} fuel {8} fps {9}",
            (float)altimeter.GetValue(hud.GetComponentInChildren<AnalogicAlt>(true)), (float)airspeed.GetValue(hud.GetComponentInChildren<AnalogicSpeed>(true)),
            (360f - hud.GetComponentInChildren<Compass>(true).transform.localEulerAngles.y) % 360f, horizon > 180f ? horizon - 360f : horizon, fpm.x, fpm.y,
            level.RadarCurrentWaypoint != null ? string.Format("{0:0.0}km {1:000}", radar.Distance / 1000f, (radar.TargetAngle % 360f + 360f) % 360f) : "none",
            hud.GetComponentInChildren<GUITime>(true).GetComponent<GUIText>().text, hud.GetComponentInChildren<GUIFuel>(true).GetComponent<GUIText>().text,
            hud.GetComponentInChildren<fps>(true).GetComponent<GUIText>().text.Trim());
    }

    /// <summary>The menu from its first frame: music, message box, "More games" entries, legacy-GUI labels and textures.</summary>
    void PrintMenu()
    {
        // Only the menu's two music players are reported.
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (source.GetComponent<MenuMusic>() == null && source.GetComponent<RandomMusic>() == null) continue;
            Show("music " + source.name, source.isPlaying ? string.Format("{0}{1} volume {2:0.00}", source.clip.name, source.loop ? " loop" : string.Empty, source.volume) : "stopped");
        }
        MenuMessage box = UnityEngine.Object.FindObjectOfType<MenuMessage>();
        // An empty label counts as nothing to show.
        Show("menu message", box != null && box.Label.text.Length > 0 ? box.Label.text : null);
        foreach (MoreBox more in UnityEngine.Object.FindObjectsOfType<MoreBox>())
            Show("more " + more.name, more.LblTitle.text + " icon " + (more.TexIcon.mainTexture != null ? more.TexIcon.mainTexture.name : "none"));
        // Every legacy label and texture in the scene, keyed by object name, so same-named objects
        // share a key.
        foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>())
            Show("label " + text.name, !text.enabled ? "hidden" : text.text.Length > 0 ? text.text.Trim() : null);
        foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType<GUITexture>())
            Show("texture " + texture.name, !texture.enabled ? "hidden" : texture.texture != null ? texture.texture.name : null);
    }

    static string Telemetry(Level level)
    {
        Aircraft aircraft = level.ActiveAircraft;
        RNavigator navigator = RNavigator.ActiveNavigator;
        // Speed is multiplied by 1.943844 to turn metres per second into knots; without a
        // navigator the position reads 0, 0.
        return string.Format("lat {0:0.0000} lon {1:0.0000} alt {2:0}m speed {3:0}kt heading {4:000} {5} fuel {6:0}",
            navigator != null ? navigator.CurrentLatitude : 0f, navigator != null ? navigator.CurrentLongitude : 0f,
            aircraft.Altitude, aircraft.Velocita * 1.943844f, aircraft.transform.eulerAngles.y, aircraft.Stato, aircraft.FuelLeft);
    }
}
