using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Reads a list of scenarios, as a mission's scenario file holds it: a JSON array of MngScenario.
/// </summary>
public static class MngBaseScenariosList
{
    public static List<MngScenario> GetScenariosFromJson(string json)
    {
        return JsonConvert.DeserializeObject<List<MngScenario>>(json);
    }
}
