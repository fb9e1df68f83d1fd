/*
 * Tutorial levels are loaded with Play.Level or a manual scene load, flown through simulated input
 * (Rewired axes, host key states and touches), and stepped with EngineHost. The tests then check
 * the HUD components that read the flight and the StateManager. The three helpers share no state
 * of their own. Master's static RemoteControlled and InputKeyboard flags are changed inside try
 * blocks and restored in finally, so a failing assert does not leave them set for the next test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The HUD of a tutorial in play: the instruments fed by StateManager, the radar and its targets,
/// the warnings, the health glass, the gear panel, the clock and the target view.
/// </summary>
public class HudTests
{
    /// <summary>
    /// Searches the active level's Gui hierarchy with includeInactive set to true, so components on
    /// hidden HUD objects are found too; the first match is returned.
    /// </summary>
    static T Hud<T>() where T : Component
    {
        return Level.ActiveLevel.Gui.GetComponentInChildren<T>(true);
    }

    /// <summary>
    /// Sets the named axis on Rewired player 0; the tests set it back to 0 to end a manoeuvre.
    /// </summary>
    static void Axis(string name, float value)
    {
        Rewired.ReInput.players.GetPlayer(0).SetAxis(name, value);
    }

    /// <summary>
    /// Holds the key down for one frame and releases it over the next, so each call costs two
    /// frames.
    /// </summary>
    static void Press(KeyCode key)
    {
        EngineHost.SetKey(key, true);
        EngineHost.Step(Play.Frame);
        EngineHost.SetKey(key, false);
        EngineHost.Step(Play.Frame);
    }

    [Fact]
    public void GaugesReadTheFlight()
    {
        Level level = Play.Level("Mission02");
        Aircraft aircraft = level.ActiveAircraft;
        // A roll to the right turns the jet off north.
        Axis("Cloche axis X", 0.5f);
        Play.Seconds(1f);
        Axis("Cloche axis X", 0f);
        Play.Seconds(2f);

        // Altitude is converted from metres to feet. The altimeter needle turns 36° per 1000 ft,
        // so 5000 ft reads 180°.
        float feet = aircraft.Altitude / 0.3048f;
        Assert.Equal(feet / 1000f * 36f, Hud<AnalogicAlt>().transform.localEulerAngles.z, 2f);
        // Speed is converted from m/s to knots. The dial puts 180 knots at 90° and adds 0.28125°
        // per knot, so 340 knots gives 90 + 160 × 0.28125 = 135°.
        float knots = aircraft.Velocita / 0.514444f;
        Assert.InRange(knots, 180f, 500f);
        Assert.Equal(90f + 0.28125f * (knots - 180f), Hud<AnalogicSpeed>().transform.localEulerAngles.z, 2f);
        float heading = aircraft.transform.eulerAngles.y;
        Assert.InRange(heading, 10f, 90f);
        // The rose turns against the heading: a heading of 30° leaves the compass at 330°.
        Assert.Equal(360f - heading, Hud<Compass>().transform.localEulerAngles.y, 1f);
        // The horizon keeps the jet's heading, doubles its pitch and drops its roll.
        Transform horizon = aircraft.GetComponentInChildren<ArtificialHorizont>().transform;
        Assert.Equal(heading, horizon.eulerAngles.y, 0.5f);
        Assert.Equal(0f, horizon.eulerAngles.z, 0.5f);

        // The clock refreshes every half second.
        string[] clock = Hud<GUITime>().GetComponent<GUIText>().text.Split(':');
        // The clock shows mm:ss, so the shown seconds may trail LevelTime by up to the half-second
        // refresh plus part of a second dropped in formatting; hence the 0 to 1.5 s range.
        Assert.InRange(level.LevelTime - (int.Parse(clock[0]) * 60 + int.Parse(clock[1])), 0f, 1.5f);
        Assert.Equal("time_green", Hud<GUITime>().GetComponent<GUIText>().material.name);
        // Fuel is shown as a whole percentage of the initial load, using the {0:0} format.
        Assert.Equal(string.Format("{0:0}%", aircraft.FuelLeft * 100f / aircraft.InitialFuel), Hud<GUIFuel>().GetComponent<GUIText>().text);
        Assert.Equal("50", Hud<fps>().GetComponent<GUIText>().text.Trim());

        // Pulling up, the flight-path marker sits below the nose by the angle of attack.
        Axis("Cloche axis Y", -0.6f);
        Play.Seconds(1.5f);
        Camera hudCamera = Hud<hudfpm>().transform.parent.GetComponent<Camera>();
        // A point 30 km along the velocity, projected through the cockpit camera, gives where the
        // flight path appears. The HUD marker, seen through its own HUD camera, must sit at the
        // same viewport height within 0.02.
        Vector3 marker = level.CockpitCamera.GetComponent<Camera>().WorldToViewportPoint(aircraft.transform.position + aircraft.Velocity.normalized * 30000);
        Assert.True(marker.y < 0.45f);
        Assert.Equal(marker.y, hudCamera.WorldToViewportPoint(Hud<hudfpm>().transform.position).y, 0.02f);
        // DeltaAngle compares the doubled pitch with the horizon's angle without tripping over the
        // 0–360 wrap of eulerAngles.
        Assert.Equal(0f, Mathf.DeltaAngle(aircraft.transform.eulerAngles.x * 2f, horizon.eulerAngles.x), 1f);

        // Without a navigator (and so with the level, which needs one, stopped) the rose turns
        // against the jet's heading all the same.
        level.enabled = false;
        RNavigator.ActiveNavigator = null;
        EngineHost.Step(Play.Frame);
        // The expected angle is minus the heading, which localEulerAngles reports in 0–360, so the
        // two are compared through DeltaAngle.
        Assert.Equal(0f, Mathf.DeltaAngle(-aircraft.transform.eulerAngles.y, Hud<Compass>().transform.localEulerAngles.y), 1f);
    }

    [Fact]
    public void ClockTurnsRedPastTheBestTime()
    {
        // The best time is stored before the scene loads, so the level starts with a 1.5 s record
        // to beat.
        Host.Setup();
        EngineHost.Reset();
        PlayerPrefs.SetFloat("BestTime_TRAINING_Mission02", 1.5f);
        Master.SelectedLevelName = "Mission02";
        EngineHost.LoadScene("level1");
        Play.Until(() => Master.GameState == eGameState.PLAYING, 10f);

        Play.Seconds(1f);
        Assert.Equal("time_green", Hud<GUITime>().GetComponent<GUIText>().material.name);
        // After 2.5 s of play the record is passed, and the shown seconds are the floor of 2.5.
        Play.Seconds(1.5f);
        Assert.Equal("time_red", Hud<GUITime>().GetComponent<GUIText>().material.name);
        Assert.Equal("00:02", Hud<GUITime>().GetComponent<GUIText>().text);

        // Switched off, the clock stops; switched on again, it shows the time once more.
        Hud<GUITime>().enabled = false;
        Play.Seconds(2f);
        Assert.Equal("00:02", Hud<GUITime>().GetComponent<GUIText>().text);
        Hud<GUITime>().enabled = true;
        // Re-enabling shows the time without a frame being stepped: 1 + 1.5 + 2 = 4.5 s played
        // reads 00:04.
        Assert.Equal("00:04", Hud<GUITime>().GetComponent<GUIText>().text);
    }

    [Fact]
    public void RadarPointsAtItsTargetAndChangesItOnShiftTapOrButton()
    {
        Level level = Play.Level("Mission02");
        Play.Seconds(0.5f);
        StateManager state = StateManager.ActiveStateManager;
        GUIRadar radar = Hud<GUIRadar>();
        GUIRadarHeading heading = Hud<GUIRadarHeading>();
        Vector3 jet = level.ActiveAircraft.transform.position, target = level.RadarCurrentWaypoint.transform.position;
        // Atan2(dx, dz) measures the angle from +z toward +x; subtracting the jet's yaw makes it
        // relative. For example, a target due east of a jet heading 90° gives 0.
        float bearing = Mathf.Atan2(target.x - jet.x, target.z - jet.z) * Mathf.Rad2Deg - level.ActiveAircraft.transform.eulerAngles.y;
        Assert.Equal("LIPX", GameObject.Find("LabelTarget").GetComponent<GUIText>().text);
        // Distance is allowed a 50 m slack.
        Assert.Equal(Vector3.Distance(jet, target), radar.Distance, 50f);
        Assert.Equal(0f, Mathf.DeltaAngle(bearing, radar.TargetAngle), 1f);
        Assert.Equal(0f, Mathf.DeltaAngle(bearing, heading.TargetAngle), 1f);
        // Far away, the target's blips do not show.
        Assert.False(heading.Target.GetComponent<Renderer>().enabled);
        Assert.False(Hud<GUIRadarTarget>().GetComponent<Renderer>().enabled);

        // Shift moves the radar on to OIL1, and the Change target button moves it back to LIPX.
        Press(KeyCode.LeftShift);
        Assert.Equal("OIL1", GameObject.Find("LabelTarget").GetComponent<GUIText>().text);
        AircraftTests.Press("Change target");
        Assert.Equal("LIPX", level.RadarCurrentWaypoint.Name);

        // A tap that begins on the radar, when playing by touch; one elsewhere does nothing.
        Master.InputKeyboard = false;
        try
        {
            // A touch at 10% of the screen width lies off the radar and leaves the target
            // unchanged.
            EngineHost.SetTouches(new Touch { position = new Vector2(Screen.width * 0.1f, Screen.height * 0.5f), phase = TouchPhase.Began });
            EngineHost.Step(Play.Frame);
            Assert.Equal("LIPX", level.RadarCurrentWaypoint.Name);
            Vector3 centre = radar.transform.position;
            // The radar's transform position is in viewport units, so it is scaled by the screen
            // size to get pixels. The touch list is then cleared and another frame stepped before
            // checking.
            EngineHost.SetTouches(new Touch { position = new Vector2(centre.x * Screen.width, centre.y * Screen.height), phase = TouchPhase.Began });
            EngineHost.Step(Play.Frame);
            EngineHost.SetTouches();
            EngineHost.Step(Play.Frame);
            Assert.Equal("OIL1", level.RadarCurrentWaypoint.Name);
        }
        finally
        {
            Master.InputKeyboard = true;
        }

        // Near the target both blips show, the heading radar's scaled by its Factor.
        level.ActiveAircraft.SetPosition(level.RadarCurrentWaypoint.transform.position + new Vector3(0f, 1000f, -2000f));
        Play.Seconds(0.1f);
        float distance = Vector3.Distance(state.AircraftPosition, state.TargetPosition);
        Assert.InRange(distance, 1000f, 3000f);
        Assert.True(heading.Target.GetComponent<Renderer>().enabled);
        // The heading radar's blip sits at distance divided by Factor along its local y.
        Assert.Equal(distance / heading.Factor, heading.Target.localPosition.y, 0.001f);
        Assert.True(Hud<GUIRadarTarget>().GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void TargetViewShowsWhileTheWeaponHasATarget()
    {
        Level level = Play.Level("Mission02");
        // The weapon is switched to G45 and the radar target to OIL1 before the view is checked.
        AircraftTests.Press("Change weapon");
        Press(KeyCode.LeftShift);
        Assert.Equal("G45", level.ActiveAircraftWeaponName);
        Assert.Equal("OIL1", level.RadarCurrentWaypoint.Name);
        GUITargetView view = Hud<GUITargetView>();
        Camera camera = Hud<GUITargetCamera>().GetComponent<Camera>();
        Assert.False(view.enabled);
        Assert.False(camera.enabled);

        Vector3 oil = level.RadarCurrentWaypoint.transform.position;
        // Near it, its terrain part places the depot, which takes the radar from the waypoint.
        level.ActiveAircraft.SetPosition(oil + new Vector3(0f, 1000f, -3000f));
        Assert.True(Play.Until(() => level.CurrentMissileTarget != null, 5f));
        Play.Seconds(0.1f);
        Assert.Same(level.RadarCurrentTarget.gameObject, level.CurrentMissileTarget);
        Assert.True(view.enabled);
        Assert.True(view.GetComponentInChildren<Renderer>().enabled);
        Assert.True(camera.enabled);
        Assert.Equal(6f, camera.fieldOfView);
        Vector3 sight = (level.CurrentMissileTarget.transform.position - camera.transform.position).normalized;
        // A dot product above 0.999 means the narrow 6° camera points within about 2.6° of the
        // target.
        Assert.True(Vector3.Dot(camera.transform.forward, sight) > 0.999f);

        // Out of the weapon's range the view and its camera go off.
        level.ActiveAircraft.SetPosition(level.CurrentMissileTarget.transform.position + new Vector3(0f, 1000f, -8000f));
        Play.Seconds(0.1f);
        Assert.Null(level.CurrentMissileTarget);
        Assert.False(view.enabled);
        Assert.False(view.GetComponentInChildren<Renderer>().enabled);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void MissileWarningSoundsAndMarksEachEnemyMissile()
    {
        Level level = Play.Level("Mission02");
        AudioSource alarm = level.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>();
        Transform marks = Hud<GUIRadarHeading>().Missiles;
        Assert.False(Hud<GUIMissile>().GetComponent<Renderer>().enabled);

        // A bare object tagged EnemyMissile, 4000 m ahead along +z, is enough to raise the
        // warning. The test waits a little over a second before each check.
        GameObject missile = new GameObject("Missile7");
        missile.tag = "EnemyMissile";
        missile.transform.position = level.ActiveAircraft.transform.position + new Vector3(0f, 0f, 4000f);
        Play.Seconds(1.1f);
        Assert.True(Hud<GUIMissile>().GetComponent<Renderer>().enabled);
        Assert.True(alarm.isPlaying);
        Assert.Equal(1, marks.childCount);
        Transform mark = marks.GetChild(0);
        Assert.Equal("Missile7", mark.name);
        float distance = Vector3.Distance(StateManager.ActiveStateManager.AircraftPosition, missile.transform.position);
        // The mark's offset length is the missile's distance divided by Factor, the same scale the
        // target blip uses.
        Assert.Equal(distance / Hud<GUIRadarHeading>().Factor, mark.localPosition.magnitude, 0.001f);
        Assert.True(mark.GetComponent<Renderer>().enabled);

        Object.Destroy(missile);
        Play.Seconds(1.1f);
        Assert.False(Hud<GUIMissile>().GetComponent<Renderer>().enabled);
        Assert.False(alarm.isPlaying);
        Assert.Equal(0, marks.childCount);
    }

    [Fact]
    public void StallHealthGlassAndGearPanelWarn()
    {
        Level level = Play.Level("Mission02");
        Aircraft aircraft = level.ActiveAircraft;
        Renderer stall = Hud<GUIStall>().GetComponent<Renderer>();
        // Idle throttle and a climb until the jet stalls.
        for (int i = 0; i < 8; i++)
            AircraftTests.Press("Throttle down");
        AircraftTests.Stick(-0.3f);
        Assert.False(stall.enabled);
        Assert.True(Play.Until(() => aircraft.Stallo, 40f));
        Play.Seconds(0.5f);
        Assert.True(stall.enabled);
        // Switched off, the warning is no longer polled.
        Hud<GUIStall>().enabled = false;
        stall.enabled = false;
        Play.Seconds(1f);
        Assert.False(stall.enabled);
        Hud<GUIStall>().enabled = true;
        Assert.True(stall.enabled);

        // Hits crack the glass below 60% of the health, and break it below 20%.
        GUITexture glass = Hud<GUIHealth>().GetComponent<GUITexture>();
        // Hits use integer division of the initial health. 30% lost leaves 70%, so no glass shows.
        // A further 20% leaves 50%, below 60%, so the first crack shows. A further 40% leaves 10%,
        // below 20%, so the glass breaks.
        int health = aircraft.InitialHealth;
        aircraft.Hit("Gun", health * 3 / 10);
        Assert.False(glass.enabled);
        aircraft.Hit("Gun", health * 2 / 10);
        Assert.True(glass.enabled);
        Assert.Same(Hud<GUIHealth>().Broken1, glass.texture);
        aircraft.Hit("Gun", health * 4 / 10);
        Assert.Same(Hud<GUIHealth>().Broken2, glass.texture);

        // A step's ForceShow lights the gear panel at once; without it the panel fades back.
        GUITextureGear gear = Hud<GUITextureGear>();
        // ForceShow sets full opacity within one frame. Once cleared, the alpha is partway down
        // after 0.2 s and rests at 0.1 after 2.2 s.
        gear.ForceShow = true;
        EngineHost.Step(Play.Frame);
        Assert.Equal(1f, gear.GetComponent<GUITexture>().color.a);
        gear.ForceShow = false;
        Play.Seconds(0.2f);
        Assert.InRange(gear.GetComponent<GUITexture>().color.a, 0.2f, 0.9f);
        Play.Seconds(2f);
        Assert.Equal(0.1f, gear.GetComponent<GUITexture>().color.a, 0.001f);
    }

    [Fact]
    public void StateManagerKeepsTheStateAndLabelWithRemoteControl()
    {
        Level level = Play.Level("Mission02");
        // With remote control on, the StateManager must still track the jet within 10 m and the
        // fuel within 1 unit.
        Master.RemoteControlled = true;
        try
        {
            Play.Seconds(0.5f);
            StateManager state = StateManager.ActiveStateManager;
            Assert.True(Vector3.Distance(level.ActiveAircraft.transform.position, state.AircraftPosition) < 10f);
            Assert.Equal(level.ActiveAircraft.FuelLeft, state.FuelLeft, 1f);
            Assert.Equal(level.RadarCurrentWaypoint.transform.position, state.TargetPosition);
            // No peers to relay to: the label is written all the same.
            state.SetTargetName("KJFK");
            Assert.Equal("KJFK", GameObject.Find("LabelTarget").GetComponent<GUIText>().text);
        }
        finally
        {
            Master.RemoteControlled = false;
        }
    }
}
