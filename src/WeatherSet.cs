using UnityEngine;

/// <summary>
/// A weather set, on the "WeatherSets/NAME" prefabs that the levels instantiate: the ocean, cloud
/// and light look of the scene. On Awake it becomes the active set and takes the level's weather
/// settings: cloud amount and height, storm, fog and rain.
/// </summary>
public class WeatherSet : MonoBehaviour
{
    public static WeatherSet ActiveWeatherSet;

    public Material OceanMaterial;

    /// <summary>
    /// Cloud layers: none below 0.4, layer 1 materials below 0.8, layer 2 materials above.
    /// </summary>
    public float CloudsLayerIntensity;
    public Material CloudsLayer1Material;
    public Material CloudsLayer1aMaterial;
    public Material CloudsLayer2Material;
    public Material CloudsLayer2aMaterial;
    /// <summary>
    /// Height of the cloud layers above their base, in world units.
    /// </summary>
    public float CloudsHeight;
    /// <summary>
    /// The second layer just above the first instead of twice as high.
    /// </summary>
    public bool CloudsLayerDouble;

    public CloudsSetting[] CloudsSettings;
    public Material CloudsMaterial;

    /// <summary>
    /// Runway and carrier lights on, as at night.
    /// </summary>
    public bool Lights;

    /// <summary>
    /// The rain that follows the aircraft (RainFollow), shown in rain or storm.
    /// </summary>
    public GameObject Rain;

    void Awake()
    {
        ActiveWeatherSet = this;

        // Level settings run from 0 to 1; the highest clouds are 1000 units above their base.
        CloudsLayerIntensity = Level.ActiveLevel.SettingsClouds;
        CloudsHeight = Level.ActiveLevel.SettingsCloudsHeight * 1000f;
        CloudsLayerDouble = Level.ActiveLevel.SettingsStorm;

        RenderSettings.fog = Level.ActiveLevel.SettingsFog > 0f;
        RenderSettings.fogDensity = Level.ActiveLevel.SettingsFog * 0.001f;

        Rain.SetActive(Level.ActiveLevel.SettingsRain || Level.ActiveLevel.SettingsStorm);
    }
}
