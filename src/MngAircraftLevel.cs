using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// What an aircraft type brings to a level: its smallest weapon set and the carrier it flies from.
/// Read once from Resources "Data/aircrafts" (a JSON array) and found by the aircraft's Id.
/// </summary>
public class MngAircraftLevel
{
    [System.Serializable]
    public class WeaponSets
    {
        public MngWeaponSet20 MixSet;
    }

    /// <summary>
    /// The aircraft name used by Master.Aircraft, such as "F18".
    /// </summary>
    public string Id;
    /// <summary>
    /// Carrier prefab name, such as "CAR"; empty for none.
    /// </summary>
    public string CarrierType;
    public WeaponSets MinWeaponSets;

    static Dictionary<string, MngAircraftLevel> items;

    public static MngAircraftLevel Get(string aircraft)
    {
        if (items == null)
        {
            items = new Dictionary<string, MngAircraftLevel>();
            TextAsset data = (TextAsset)Resources.Load("Data/aircrafts", typeof(TextAsset));
            foreach (MngAircraftLevel item in JsonConvert.DeserializeObject<List<MngAircraftLevel>>(data.text))
                items[item.Id] = item;
        }
        return items[aircraft];
    }
}
