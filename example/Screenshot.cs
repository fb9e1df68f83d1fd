using System;
using System.Collections.Generic;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// A text print of what the screen shows: a line for each change that a player would see (scene,
/// level, step and its message, radio clip, indicator, aircraft state, gear, flaps, throttle,
/// panels, result) and a telemetry line each second.
/// </summary>
public class Screenshot
{
    static readonly FieldInfo messageText = typeof(GUIMessage).GetField("messageText", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly string[] panels = { "InGame", "Paused", "Start", "Gameover", "MessageBox", "DestroyedBy", "Achievements" };

    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    int lastSecond = -1;
    int analyticsShown;

    void Show(string what, string value)
    {
        if (shown.TryGetValue(what, out string before) && before == value) return;
        shown[what] = value;
        if (value != null) Line(what + " " + value);
    }

    static void Line(string text)
    {
        Console.WriteLine(string.Format("{0,6:0.00}s: {1}", Time.realtimeSinceStartup, text));
    }

    public void Print()
    {
        Show("scene", EngineHost.ActiveScene);
        Level level = Level.ActiveLevel;
        if (level != null && level)
            PrintLevel(level);
        while (analyticsShown < GameAnalytics.Events.Count)
            Line("analytics " + GameAnalytics.Events[analyticsShown++]);
        int second = (int)(Time.realtimeSinceStartup + 1e-4f);
        if (second != lastSecond)
        {
            lastSecond = second;
            if (level != null && level && level.ActiveAircraft != null) Line(Telemetry(level));
        }
    }

    void PrintLevel(Level level)
    {
        Show("level", level.name);
        Show("game", Master.GameState + (Master.Paused ? " paused" : string.Empty));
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
            MigEndMission end = gui.Gameover.GetComponent<MigEndMission>();
            Show("debriefing", gui.Gameover.activeSelf && end.LblDebriefingMessageText.gameObject.activeSelf ? end.LblDebriefingMessageText.text : null);
            AudioSource radio = level.Gui.GetComponentInChildren<AudioRadio>(true).GetComponent<AudioSource>();
            Show("radio", radio.isPlaying && radio.clip != null ? radio.clip.name : null);
            GUIIndicator indicator = level.Gui.GetComponentInChildren<GUIIndicator>(true);
            Show("indicator", indicator.enabled ? string.Format("at ({0:0.00}, {1:0.00})", indicator.transform.position.x, indicator.transform.position.y) : "off");
        }
        Aircraft aircraft = level.ActiveAircraft;
        if (aircraft == null) return;
        Show("aircraft", aircraft.Stato.ToString());
        Show("gear", aircraft.LandingGearState.ToString());
        Show("flaps", aircraft.Flaps.ToString("0"));
        Show("throttle", aircraft.Potenza.ToString("0.00"));
        Show("weapon", level.ActiveAircraftWeaponName);
        Show("radar", level.RadarCurrentWaypoint != null ? level.RadarCurrentWaypoint.Name : null);
    }

    static string Telemetry(Level level)
    {
        Aircraft aircraft = level.ActiveAircraft;
        RNavigator navigator = RNavigator.ActiveNavigator;
        return string.Format("lat {0:0.0000} lon {1:0.0000} alt {2:0}m speed {3:0}kt heading {4:000} {5} fuel {6:0}",
            navigator != null ? navigator.CurrentLatitude : 0f, navigator != null ? navigator.CurrentLongitude : 0f,
            aircraft.Altitude, aircraft.Velocita * 1.943844f, aircraft.transform.eulerAngles.y, aircraft.Stato, aircraft.FuelLeft);
    }
}
