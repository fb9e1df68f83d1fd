/*
 * Holds one map pin's data: its location and angle, a zoom range, display texts, a resource name
 * and three integers, plus runtime placement fields and the GameObject built for it.
 */
using UnityEngine;

public class MapPin
{
    #region Values

    public string Id = string.Empty;

    public float Latitude;
    public float Longitude;
    public float Angle;

    public float ZoomFrom;
    public float ZoomTo;

    public string Title = string.Empty;
    public string Description = string.Empty;

    public string ResourceName = string.Empty;

    public int Level;
    public int Force;
    public int Count;

    public Vector3 Position = Vector3.zero;
    public float AreaSize;

    public GameObject PinGameObject;
    
    #endregion

    #region Constructor

    /// <summary>
    /// Copies each argument; Position stays zero, PinGameObject stays null, and AreaSize starts at
    /// 0.
    /// </summary>
    public MapPin(string Id, float Latitude, float Longitude, float Angle, float ZoomFrom, float ZoomTo, string Title, string Description, string ResourceName, int Level, int Force, int Count)
    {
        this.Id = Id;

        this.Latitude = Latitude;
        this.Longitude = Longitude;
        this.Angle = Angle;

        this.ZoomFrom = ZoomFrom;
        this.ZoomTo = ZoomTo;

        this.Title = Title;
        this.Description = Description;

        this.ResourceName = ResourceName;
        this.Level = Level;
        this.Force = Force;
        this.Count = Count;

        AreaSize = 0f;
    }

    #endregion
}
