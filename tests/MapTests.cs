using UnityEngine;
using Xunit;

/// <summary>
/// The in-game map of tutorial 2, moved and zoomed with the mouse, and its pins.
/// </summary>
public class MapTests
{
    /// <summary>Presses the mouse button at a point, moves it by an offset over some frames and
    /// lets go while still moving (no frames: a tap).</summary>
    static void Drag(KeyCode button, Vector2 from, Vector2 by, int frames)
    {
        EngineHost.SetMousePosition(from);
        EngineHost.SetKey(button, true);
        EngineHost.Step(Play.Frame);
        EngineHost.Step(Play.Frame);
        for (int i = 1; i <= frames; i++)
        {
            EngineHost.SetMousePosition(from + by * i / frames);
            EngineHost.Step(Play.Frame);
        }
        EngineHost.SetKey(button, false);
        EngineHost.Step(Play.Frame);
    }

    static readonly Vector2 Middle = new Vector2(640f, 360f);

    [Fact]
    public void Tutorial2sMapFollowsTheAircraftUntilThePlayerMovesItAndZoomsItsPins()
    {
        Level level = Play.Level("Mission02");
        RNavigator nav = RNavigator.ActiveNavigator;
        Assert.True(Play.Until(() => level.CurrentStepIndex == 1, 15f));
        GameObject.Find("GUI(Clone)").SendMessage("MapClick");
        EngineHost.Step(Play.Frame);
        Assert.True(level.MapMode && level.CurrentStepIndex == 2);
        ViewManagerMapInGame view = level.Gui.GetComponent<GUIManager>().Map;
        MapMove move = MapManager.ActiveMapManager.MapMove;
        Camera camera = move.GetComponent<Camera>();
        PinAircraft aircraft = move.Map1.GetComponentInChildren<PinAircraft>();
        PinScenarioObjectMoving oil = move.Map1.GetComponentInChildren<PinScenarioObjectMoving>();

        // The aircraft's pin goes with the aircraft and keeps the map on it.
        Play.Seconds(2f);
        Vector2 here = new Vector2(nav.CurrentLongitude, nav.CurrentLatitude);
        Assert.True(Vector2.Distance(here, move.CurrentPosition) < 0.001f);
        Assert.Equal(MapManager.ActiveMapManager.CalculatePosition(here.y, here.x), aircraft.transform.position);
        Assert.Equal(new Vector2(10.9f, 45.6f), new Vector2(oil.MapPin.Longitude, oil.MapPin.Latitude));
        Assert.True(oil.GoNormal.activeSelf && !oil.GoMini.activeSelf);

        // A tap on OIL1 selects it: its distance, in nautical miles.
        Drag(KeyCode.Mouse0, camera.WorldToScreenPoint(oil.transform.position), Vector2.zero, 0);
        Assert.True(oil.Selected && oil.GoSelected.activeSelf);
        float nm = Vector3.Distance(level.ActiveAircraft.transform.position, nav.Waypoints.Find("OIL1").position) / 1852f;
        Assert.Equal(nm, float.Parse(oil.Distance.text, System.Globalization.CultureInfo.InvariantCulture), 0);

        // A drag to the left moves the map, which glides on after the release and then stays:
        // the aircraft's pin no longer brings it back.
        float x = move.Map1.transform.position.x;
        Drag(KeyCode.Mouse0, Middle, new Vector2(-100f, 0f), 4);
        Assert.True(MapManager.ActiveMapManager.FirstMoved && !oil.Selected);
        float released = move.Map1.transform.position.x;
        Play.Seconds(0.5f);
        Assert.True(move.Map1.transform.position.x < released && released < x);
        Play.Seconds(3f);
        x = move.Map1.transform.position.x;
        Play.Seconds(1f);
        Assert.Equal(x, move.Map1.transform.position.x);
        // The view stops at the map's edge.
        Drag(KeyCode.Mouse0, Middle, new Vector2(-1200f, 0f), 4);
        Play.Seconds(3f);
        Assert.Equal(-(1f - 1280f / 720f * camera.orthographicSize) / 2f, move.Map1.transform.position.x, 4);

        // The right button drawn left zooms out: the pins and the grid behind the map keep their
        // size on screen, OIL1 shrinks to its small look, and the map opens again at this zoom.
        Drag(KeyCode.Mouse1, Middle, new Vector2(-256f, 0f), 4);
        Assert.Equal((0.5f, 0.5f, 0.5f), (camera.orthographicSize, view.ActualZoom, aircraft.Main.transform.localScale.x));
        Assert.Equal(new Vector2(180f, 180f), move.GetComponent<MapZoom>().Background.GetComponent<Renderer>().sharedMaterial.GetTextureScale("_MainTex"));
        Assert.True(oil.GoMini.activeSelf && !oil.GoNormal.activeSelf && !oil.Title.activeSelf);
        Drag(KeyCode.Mouse1, Middle, new Vector2(1000f, 0f), 4);
        Assert.Equal(move.MinCameraSize, camera.orthographicSize);

        // Back works from step 4 on: it closes the map and the tutorial goes on.
        Assert.False(view.BtnBack.isEnabled);
        Assert.True(Play.Until(() => level.CurrentStepIndex == 4, 30f));
        GameObject.Find("Map").SendMessage("BackClick");
        EngineHost.Step(Play.Frame);
        Assert.True(!level.MapMode && !view.gameObject.activeSelf && level.CurrentStepIndex == 5);
    }

    static void Touches(params Touch[] touches)
    {
        EngineHost.SetTouches(touches);
        EngineHost.Step(Play.Frame);
    }

    static Touch Finger(float x, TouchPhase phase, float dx = 0f)
    {
        return new Touch { position = new Vector2(x, 360f), deltaPosition = new Vector2(dx, 0f), phase = phase };
    }

    [Fact]
    public void APinchBegunOffTheButtonsZoomsAndTheFingerLeftPansOnFromWhereItIs()
    {
        Level level = Play.Level("Mission02");
        Assert.True(Play.Until(() => level.CurrentStepIndex == 1, 15f));
        GameObject.Find("GUI(Clone)").SendMessage("MapClick");
        EngineHost.Step(Play.Frame);
        MapMove move = MapManager.ActiveMapManager.MapMove;
        Camera camera = move.GetComponent<Camera>();
        // A button under x = 1000 on the screen, seen by an interface camera high above the world.
        GameObject ui = new GameObject("UICamera", typeof(Camera));
        ui.transform.position = new Vector3(0f, 100000f, 0f);
        ui.GetComponent<Camera>().orthographic = true;
        move.NGuiCamera = ui.GetComponent<Camera>();
        Vector3 button = move.NGuiCamera.ScreenToWorldPoint(new Vector3(1000f, 360f, 0f));
        new GameObject("Button", typeof(BoxCollider)).transform.position = new Vector3(button.x, button.y, -1f);
        Master.InputKeyboard = false;
        try
        {
            // A second finger put down on the button neither zooms nor pans the map.
            float size = camera.orthographicSize;
            Touches(Finger(500f, TouchPhase.Began));
            Touches(Finger(500f, TouchPhase.Stationary), Finger(1000f, TouchPhase.Began));
            Touches(Finger(520f, TouchPhase.Moved, 20f), Finger(1000f, TouchPhase.Stationary));
            Assert.Equal(size, camera.orthographicSize);
            Touches();

            // Spread about the middle, the fingers zoom in; one lifted, the other pans from where
            // it stopped.
            Touches(Finger(540f, TouchPhase.Began));
            Touches(Finger(540f, TouchPhase.Stationary), Finger(740f, TouchPhase.Began));
            for (int i = 1; i <= 4; i++)
                Touches(Finger(540f - 25f * i, TouchPhase.Moved, -25f), Finger(740f + 25f * i, TouchPhase.Moved, 25f));
            Assert.Equal(size / 2f, camera.orthographicSize, 4);
            Touches(Finger(440f, TouchPhase.Stationary), Finger(840f, TouchPhase.Ended));
            float x = move.Map1.transform.position.x;
            Touches(Finger(450f, TouchPhase.Moved, 10f));
            Assert.Equal(20f * camera.orthographicSize / 720f, move.Map1.transform.position.x - x, 4);
        }
        finally
        {
            Master.InputKeyboard = true;
        }
    }

    /// <summary>A pin of the given kind under the map's pins, built as a prefab and placed the way
    /// MapManager places its pins; the named looks are children of Main with two parts each.</summary>
    static T Pin<T>(Transform pins, MapPin mapPin, params string[] looks) where T : PinBase
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T pin = go.AddComponent<T>();
        pin.Main = WorldPrefabs.Child(go, "Main");
        pin.Title = WorldPrefabs.Child(pin.Main, "Title");
        pin.Title.AddComponent<TextMesh>();
        foreach (string look in looks)
        {
            GameObject part = WorldPrefabs.Child(pin.Main, look);
            WorldPrefabs.Child(part, "Ring");
            WorldPrefabs.Child(part, "Star");
            typeof(T).GetField(look).SetValue(pin, look == "aircraft" ? (object)new[] { part.transform } : part);
        }
        go.transform.position = MapManager.ActiveMapManager.CalculatePosition(mapPin.Latitude, mapPin.Longitude);
        go.transform.SetParent(pins, true);
        pin.MapPin = mapPin;
        go.SetActive(true);
        return pin;
    }

    internal static MapPin Place(string id, float lat, float lon, float angle)
    {
        return new MapPin(id, lat, lon, angle, 0f, 0f, id, "", "", 0, 0, 1);
    }

    [Fact]
    public void TheWorldMapWrapsAroundAndItsPinsChangeTheirLooksWithTheZoom()
    {
        Host.StartLevel("Mission02");
        // The world map of the menu: the whole Mercator world twice side by side, 2 units wide.
        GameObject rig = new GameObject("WorldMap", typeof(Camera));
        rig.SetActive(false);
        rig.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = rig.GetComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 0.5f;
        MapMoveWorld move = rig.AddComponent<MapMoveWorld>();
        move.Map1 = new GameObject("Map1");
        move.Map2 = new GameObject("Map2");
        move.Map1.transform.localScale = move.Map2.transform.localScale = new Vector3(2f, 1.3125f, 1f);
        move.MapSizePixelsX = 16384;
        move.MapSizePixelsY = 10752;
        Transform pins = new GameObject("Pins").transform;
        pins.SetParent(move.Map1.transform, false);
        MapZoom zoom = rig.AddComponent<MapZoom>();
        rig.AddComponent<MapManager>();
        rig.SetActive(true);

        PinCity city = Pin<PinCity>(pins, Place("Rome", 41.9f, 12.5f, 0f));
        PinAircraftStatic jet = Pin<PinAircraftStatic>(pins, Place("F18", 45f, 10f, 30f), "aircraft");
        PinScenarioObject target = Pin<PinScenarioObject>(pins, Place("T1", 40f, 20f, 0f), "GoNormal", "GoSelected", "GoMini");
        PinScenarioObjectPin mark = Pin<PinScenarioObjectPin>(pins, Place("P1", 30f, 0f, 0f), "GoNormal", "GoMini");
        PinScenarioGroup group = Pin<PinScenarioGroup>(pins, Place("G1", 50f, 5f, 0f), "GoNormal", "GoSelected");
        EngineHost.Step(Play.Frame);
        Assert.Equal(-30f, jet.aircraft[0].eulerAngles.z - 360f, 3);
        Assert.True(target.GoMini.activeSelf && !target.GoNormal.activeSelf && mark.GoMini.activeSelf && !mark.Title.activeSelf);
        Quaternion ring = group.GoNormal.transform.GetChild(0).rotation;
        Play.Seconds(1f);
        Assert.NotEqual(ring, group.GoNormal.transform.GetChild(0).rotation);

        // Zoomed in on Rome in half a second: the detailed looks, the pins at their size on screen.
        zoom.Zoom(41.9f, 12.5f, 0.2f);
        EngineHost.Step(Play.Frame);
        Assert.True(camera.orthographicSize > 0.2f && !move.enabled);
        Play.Seconds(0.6f);
        Assert.Equal((0.2f, 0.2f), (camera.orthographicSize, city.Main.transform.localScale.x));
        Assert.True(Vector2.Distance(new Vector2(12.5f, 41.9f), move.CurrentPosition) < 0.01f);
        Assert.True(target.GoNormal.activeSelf && target.Title.activeSelf && mark.GoNormal.activeSelf && !mark.GoMini.activeSelf);
        target.Selected = true;
        camera.orthographicSize = 0.5f;
        Play.Seconds(0.1f);
        Assert.True(target.GoSelected.activeSelf && !target.GoMini.activeSelf && mark.GoMini.activeSelf);

        // Dragged slowly west past a whole map, the copies swap and the pins move onto the new
        // Map1; the map stops at its top.
        GameObject map2 = move.Map2;
        Drag(KeyCode.Mouse0, new Vector2(1200f, 360f), new Vector2(-1150f, 0f), 115);
        Drag(KeyCode.Mouse0, new Vector2(1200f, 360f), new Vector2(-1150f, 0f), 115);
        Assert.Same(map2, move.Map1);
        Assert.Same(move.Map1.transform, pins.parent);
        Assert.Equal(move.Map1.transform.position + new Vector3(2f, 0f, 0f), move.Map2.transform.position);
        foreach (Transform pin in pins)
            Assert.True(Mathf.Abs(pin.position.x) <= 2f * camera.orthographicSize * 1280f / 720f);
        Drag(KeyCode.Mouse0, Middle, new Vector2(0f, -2000f), 4);
        Assert.Equal(-(1.3125f - 1f) / 2f, move.Map1.transform.position.y, 4);
    }
}
