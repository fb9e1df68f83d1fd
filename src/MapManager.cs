using UnityEngine;

/// <summary>
/// The in-game map, on the map camera beside MapMove and MapZoom. It turns latitude and longitude
/// into positions on the map image (Map1, which shows MapMove's pixel window around
/// MapCenterStart), creates the pins of the aircraft and of the scenario's objects under Map1's
/// "Pins" child, selects the pin the player taps, and notes when the player first moves the map:
/// until then the aircraft pin keeps the map centred on the aircraft.
/// </summary>
public class MapManager : MonoBehaviour
{
    public static MapManager ActiveMapManager;

    [HideInInspector]
    public MapMove MapMove;

    [HideInInspector]
    public bool FirstMoved;

    void Awake()
    {
        ActiveMapManager = this;
        MapMove = GetComponent<MapMove>();
    }

    /// <summary>
    /// The offset of the point from Map1's centre, in world units.
    /// </summary>
    public Vector3 CalculateRelativePosition(float Latitude, float Longitude)
    {
        Transform map = MapMove.Map1.transform;
        return new Vector3(
            (MapMove.CalculatePixelFromLongitude(Longitude) - MapMove.MapImageCenterStart.x) / MapMove.MapSizePixelsX * map.localScale.x,
            (MapMove.CalculatePixelFromLatitude(Latitude) - MapMove.MapImageCenterStart.y) / MapMove.MapSizePixelsY * map.localScale.y,
            0f);
    }

    public Vector3 CalculatePosition(float Latitude, float Longitude)
    {
        return MapMove.Map1.transform.position + CalculateRelativePosition(Latitude, Longitude);
    }

    public void ZoomImmediate(float Latitude, float Longitude)
    {
        GetComponent<MapZoom>().ZoomImmediate(Latitude, Longitude);
    }

    /// <summary>
    /// Replaces the pins: "Map/Pins/PinAircraft" for the aircraft and
    /// "Map/Pins/PinScenarioObjectMoving" for each scenario object; the carrier's and the air
    /// elements' pins follow their objects.
    /// </summary>
    public void CreatePins()
    {
        Transform pins = Master.FindInChildrens(MapMove.Map1.transform, "Pins");
        foreach (Transform pin in pins)
        {
            Destroy(pin.gameObject);
        }

        RNavigator navigator = RNavigator.ActiveNavigator;
        AddPin("Map/Pins/PinAircraft", new MapPin("Aircraft", navigator.CurrentLatitude, navigator.CurrentLongitude, 0f, 0f, 0f, Master.Aircraft, string.Empty, string.Empty, 0, 0, 1), pins);

        foreach (MngScenarioObject scenarioObject in Master.CurrentMngScenario.ScenarioObjects)
        {
            GameObject pin = AddPin("Map/Pins/PinScenarioObjectMoving", new MapPin(scenarioObject.ID, scenarioObject.Latitude, scenarioObject.Longitude, 0f, 0f, 0f, scenarioObject.Name, string.Empty, scenarioObject.ResourceName, 0, 0, 1), pins);
            pin.GetComponent<PinScenarioObjectMoving>().Movable = scenarioObject.ID == "CAR" || navigator.Elements.Exists(element => element.Id == scenarioObject.ID && element.IsAir);
        }
    }

    private GameObject AddPin(string prefab, MapPin mapPin, Transform pins)
    {
        GameObject pin = (GameObject)Instantiate(Resources.Load(prefab), CalculatePosition(mapPin.Latitude, mapPin.Longitude), Quaternion.identity);
        pin.transform.parent = pins;
        pin.GetComponent<PinBase>().MapPin = mapPin;
        return pin;
    }

    /// <summary>
    /// Sent by MapMove when the player drags the map, and by MapZoom when it starts a zoom.
    /// </summary>
    void Map_StartMove()
    {
        FirstMoved = true;
    }

    /// <summary>
    /// Sent by MapMove on a tap: the pin within a twentieth of the screen height of it is selected,
    /// the others are not.
    /// </summary>
    void MapTouchUp(Vector2 ScreenPosition)
    {
        foreach (PinSelectable pin in MapMove.Map1.GetComponentsInChildren<PinSelectable>())
        {
            Vector2 pinPosition = GetComponent<Camera>().WorldToScreenPoint(pin.transform.position);
            pin.Selected = Vector2.Distance(pinPosition, ScreenPosition) < Screen.height * 0.05f;
        }
    }
}
