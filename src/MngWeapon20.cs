using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A weapon or external tank record, read once from Resources "Data/weapons" (a JSON array) and
/// found by its Id.
/// </summary>
public class MngWeapon20
{
    public string Id;
    /// <summary>
    /// Display name, such as "AGM-45".
    /// </summary>
    public string Name;
    /// <summary>
    /// Guided launch range in world units (meters).
    /// </summary>
    public float Range;
    public bool AirEnabled;
    public bool GroundEnabled;
    /// <summary>
    /// Share of the aircraft's ExternalTanksFuel that a tank adds; 0 for weapons.
    /// </summary>
    public float ExtraFuelPercentage;
    /// <summary>
    /// Prefab under "Weapons/".
    /// </summary>
    public string ResourceName;

    static Dictionary<string, MngWeapon20> items;

    public static MngWeapon20 Get(string id)
    {
        if (items == null)
        {
            items = new Dictionary<string, MngWeapon20>();
            TextAsset data = (TextAsset)Resources.Load("Data/weapons", typeof(TextAsset));
            foreach (MngWeapon20 item in JsonConvert.DeserializeObject<List<MngWeapon20>>(data.text))
                items[item.Id] = item;
        }
        return items[id];
    }
}
