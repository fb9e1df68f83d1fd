/// <summary>
/// Plain data classes describing an airport: its identity, coordinates, heading and offset vector,
/// plus its runways and buildings, each carrying its own heading and offset.
/// </summary>
public class World_airport
{
    public int id;
    public string Ident = string.Empty;
    public string Name = string.Empty;
    public string Continent = string.Empty;
    public string Country = string.Empty;
    public string City = string.Empty;
    public string BaseType = "0";
    public float Latitude;
    public float Longitude;
    public float Heading;
    public UnityEngine.Vector3 Offset = UnityEngine.Vector3.zero;
    /// <summary>
    /// Both lists start empty rather than null, so runways and buildings can be added to a new
    /// airport without a null check.
    /// </summary>
    public System.Collections.Generic.List<World_runway> Runways = new System.Collections.Generic.List<World_runway>();
    public System.Collections.Generic.List<World_building> Buildings = new System.Collections.Generic.List<World_building>();
}

public class World_building
{
    public string Name;
    public float Heading;
    public UnityEngine.Vector3 Offset = UnityEngine.Vector3.zero;
}

public class World_runway
{
    public string Name;
    public string Type = "1";
    public float Lenght;
    public float Heading;
    /// <summary>
    /// Both end identifiers default to empty strings rather than null.
    /// </summary>
    public string HEIdent = string.Empty;
    public string LEIdent = string.Empty;
    public bool Platform;
    public UnityEngine.Vector3 Offset = UnityEngine.Vector3.zero;
}
