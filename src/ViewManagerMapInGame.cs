using UnityEngine;

/// <summary>
/// The in-game map screen (GUIManager.Map). InitView opens the map (MainMap: the map camera with
/// MapManager, and Map1 with its pins and lines) with its buttons on; Start lays the navigator's
/// loaded world under it, centred where the navigator's window is, at the last zoom, and puts the
/// pins on it around the aircraft. Back closes the map.
/// </summary>
public class ViewManagerMapInGame : ViewManagerBase
{
    public GameObject MainMap;
    public UIButton BtnBack;
    public UIButton BtnRefuel;

    public void InitView()
    {
        MainMap.SetActive(true);
        BtnBack.isEnabled = true;
        BtnRefuel.isEnabled = true;
        Start();
        MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");
    }

    /// <summary>
    /// Also sent by RNavigator after it reloads the world, which moves its window.
    /// </summary>
    void Start()
    {
        MapManager map = MapManager.ActiveMapManager;
        RNavigator navigator = RNavigator.ActiveNavigator;

        map.MapMove.SetMapCenterStart(navigator.MapCenterLatitude, navigator.MapCenterLongitude);
        map.MapMove.Map1.GetComponent<Renderer>().material.SetTexture("_MainTex", navigator.World);
        map.GetComponent<MapZoom>().ZoomImmediate(ActualZoom);
        map.FirstMoved = false;
        map.CreatePins();
    }

    public void BackClick()
    {
        InputManager.ActiveInputManager.HideMap();
    }
}
