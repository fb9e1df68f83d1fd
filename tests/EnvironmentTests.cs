using UnityEngine;
using Xunit;

/// <summary>
/// The weather set, the sea and the moving and blinking things of the world, in the tutorials.
/// </summary>
public class EnvironmentTests
{
    static RNavigator Nav { get { return RNavigator.ActiveNavigator; } }

    [Fact]
    public void TheLevelsWeatherSetDressesTheWorld()
    {
        Level level = Play.Level("Mission02");
        WeatherSet set = WeatherSet.ActiveWeatherSet;
        // Clouds 0.4 at height 0.7: the first pair of layer materials, 1600 and 2300 m up.
        Assert.Equal("CloudsLayer1a", Nav.CloudsLayer2Transform.GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal(new Vector2(1600f, 2300f), new Vector2(Nav.CloudsLayer1Transform.localPosition.y, Nav.CloudsLayer2Transform.localPosition.y));
        // Each part's 4 to 6 clusters, 3200 m up in the set's material, scatter their 20 puffs.
        foreach (TerrainPart part in Nav.terrainPart)
        {
            Assert.InRange(part.CloudsTransform.childCount, 4, 6);
            Transform cloud = part.CloudsTransform.GetChild(0);
            Assert.Same(set.CloudsMaterial, cloud.GetComponent<ParticleRenderer>().sharedMaterial);
            Assert.True(cloud.GetComponent<ParticleEmitter>().particleCount == 20 * 50 && cloud.position.y >= 3000f && cloud.position.y <= 3400f);
        }
        // The ocean in the set's material, the water map over the three parts' width.
        Material ocean = Nav.Ocean.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal(set.OceanMaterial.GetVector("WaveSpeed"), ocean.GetVector("WaveSpeed"));
        Assert.Equal(120000f / (3f * Nav.latitudeHeight), ocean.GetTextureScale("_WaterMap").x, 4);
        Assert.False(set.Rain.activeSelf);

        // Rain: a set loaded for a rainy level pours 10 m above the jet, only below 1000 m.
        level.SettingsRain = true;
        Object.Instantiate(Resources.Load("WeatherSets/DAY"));
        GameObject rain = WeatherSet.ActiveWeatherSet.Rain;
        Transform jet = level.ActiveAircraft.transform;
        jet.position = new Vector3(jet.position.x, 500f, jet.position.z);
        EngineHost.Step(Play.Frame);
        Assert.True(rain.activeSelf && rain.GetComponent<ParticleEmitter>().emit);
        Assert.True(Vector3.Distance(jet.position + Vector3.up * 10f, rain.transform.position) < 5f);
        jet.position = new Vector3(jet.position.x, 1500f, jet.position.z);
        EngineHost.Step(Play.Frame);
        Assert.False(rain.GetComponent<ParticleEmitter>().emit);
        // Thin clouds: no layers.
        Play.Level("Mission03");
        Assert.False(Nav.CloudsLayer1Transform.gameObject.activeSelf || Nav.CloudsLayer2Transform.gameObject.activeSelf);
    }

    [Fact]
    public void TheSeaFollowsTheJetItsWavesRunWithTheFlightAndItSprays()
    {
        Level level = Play.Level("Mission03");
        Transform jet = level.ActiveAircraft.transform, sea = Nav.Ocean;
        Material water = sea.GetComponent<Renderer>().sharedMaterial;
        // The water map's middle stays on the world's origin while the sea goes with the jet.
        for (int i = 0; i < 2; i++)
        {
            Play.Seconds(1f);
            Assert.Equal(new Vector2(jet.position.x, jet.position.z), new Vector2(sea.position.x, sea.position.z));
            Vector2 offset = water.GetTextureOffset("_WaterMap"), tiling = water.GetTextureScale("_WaterMap");
            Assert.Equal(0.5f, offset.x + tiling.x * (60000f - sea.position.x) / 120000f, 3);
            Assert.Equal(0.5f, offset.y + tiling.y * (60000f - sea.position.z) / 120000f, 3);
        }
        // The waves run on their own and with the jet's flight over them.
        Vector4 wave = water.GetVector("_WaveOffset"), speed = water.GetVector("WaveSpeed");
        Vector3 from = jet.position;
        EngineHost.Step(Play.Frame);
        Vector4 now = water.GetVector("_WaveOffset");
        Vector2 flow = new Vector2(now.x - wave.x - speed.x * Play.Frame / 400f, now.y - wave.y - speed.y * Play.Frame / 400f);
        Assert.Equal(new Vector2(jet.position.x - from.x, jet.position.z - from.z).magnitude / 400f, flow.magnitude, 4);

        // Sitting on the water the jet raises its wake and spray; lifted off, they stop.
        AircraftBoatTrail trail = jet.GetComponentInChildren<AircraftBoatTrail>();
        jet.position = new Vector3(jet.position.x, 0.95f, jet.position.z);
        EngineHost.Step(Play.Frame);
        Assert.True(trail.BoatTrail.GetComponent<ParticleEmitter>().emit && trail.BoatTrail3.GetComponent<ParticleEmitter>().emit);
        Assert.Equal(0.2f, trail.BoatTrail.transform.position.y, 4);
        EngineHost.Step(Play.Frame);
        Assert.Equal(5f + 18f * 1.1f, trail.BoatTrail.GetComponent<ParticleEmitter>().maxEmission, 3);
        jet.position = new Vector3(jet.position.x, 50f, jet.position.z);
        EngineHost.Step(Play.Frame);
        Assert.False(trail.BoatTrail.GetComponent<ParticleEmitter>().emit || trail.BoatTrail1.GetComponent<ParticleEmitter>().emit);

        // Paused, the sea stays where it is.
        level.SetPaused();
        jet.position += new Vector3(500f, 0f, 0f);
        EngineHost.Step(Play.Frame);
        Assert.NotEqual(jet.position.x, sea.position.x);
    }

    [Fact]
    public void ElementsSailAndFlyBurnOutAndAirportsSitOnTheGround()
    {
        Level level = Play.Level("Mission03");
        // A jet element keeps its speed north; a ship turns for its route's next point and sails.
        Nav.AddAirElement(new World_element { Id = "J1", ResourceName = "M29", Latitude = 40.85f, Longitude = -74.1f, IsAir = true });
        Nav.Elements.Add(new World_element { Id = "S1", ResourceName = "SHP", Latitude = 40.7f, Longitude = -74.05f });
        Nav.Elements.Add(new World_element { Id = "D1", ResourceName = "OIL", Latitude = 40.72f, Longitude = -74.05f });
        Nav.LoadTerrains(Nav.CurrentLatitude, Nav.CurrentLongitude);
        Transform mig = Nav.Airs.Find("J1"), ship = Nav.InstantiatedElements.Find(e => e.name == "S1").transform.Find("Ship");
        Vector3 migAt = mig.position, shipAt = ship.position;
        Play.Seconds(1f);
        Assert.Equal(migAt + new Vector3(0f, 0f, 150f), mig.position);
        Assert.Equal(45f, ship.eulerAngles.y, 1);
        Assert.Equal(10f, Vector3.Distance(shipAt, ship.position), 1);
        Master.GameState = eGameState.END;
        Play.Seconds(0.1f);
        Assert.Equal(Vector3.zero, ship.GetComponent<Rigidbody>().velocity);
        Master.GameState = eGameState.PLAYING;

        // A hit tank's fire burns for 4 s.
        DestroyableElement tank = Nav.InstantiatedElements.Find(e => e.name == "D1").GetComponentInChildren<DestroyableElement>();
        tank.DestroyTarget(0f);
        Play.Seconds(0.1f);
        Assert.True(tank.Explosion.activeSelf);
        Play.Seconds(4f);
        Assert.True(tank.Explosion == null);

        // By night Verona's runway lights blink, 1 s on in 2; the airport stands on its runway;
        // the hangar takes the material of the quality level.
        level = Play.Level("Mission02");
        WeatherSet.ActiveWeatherSet.Lights = true;
        QualitySettings.SetQualityLevel(2);
        Nav.LoadTerrains(Nav.CurrentLatitude, Nav.CurrentLongitude);
        EngineHost.Step(Play.Frame);
        Transform airport = Nav.terrainPart[1, 0].Elements.Find("LIPX"), runway = airport.Find("runway5(Clone)");
        GameObject lights = runway.Find("runway5lights(Clone)").GetChild(0).gameObject;
        Assert.Equal("hangar", airport.Find("hangar(Clone)").GetComponent<Renderer>().sharedMaterial.name);
        Play.Seconds(0.5f);
        Assert.True(lights.activeSelf);
        Assert.Equal(runway.position.y, airport.Find("airport0(Clone)").position.y, 3);
        Play.Seconds(1f);
        Assert.False(lights.activeSelf);
        Play.Seconds(1f);
        Assert.True(lights.activeSelf);
    }
}
