using UnityEngine;
using Xunit;

/// <summary>
/// The streamed world (RNavigator, TerrainPart) in the tutorials, as the aircraft flies through it.
/// </summary>
public class WorldTests
{
    static RNavigator Nav { get { return RNavigator.ActiveNavigator; } }

    /// <summary>Puts the jet where it could have flown and runs a frame: the latitude and
    /// longitude the navigator read there.</summary>
    static Vector2 FlyTo(Vector3 position)
    {
        Level.ActiveLevel.ActiveAircraft.transform.position = position;
        EngineHost.Step(Play.Frame);
        return new Vector2(Nav.CurrentLatitude, Nav.CurrentLongitude);
    }

    static void AssertNear(Vector2 expected, Vector2 actual, float degrees)
    {
        Assert.True(Vector2.Distance(expected, actual) < degrees, expected + " vs " + actual);
    }

    [Fact]
    public void TheGridShiftsUnderTheAircraftAsItCrossesIntoANeighbouringPart()
    {
        Play.Level("Mission02");
        Transform lipx = Nav.Waypoints.Find("LIPX");
        foreach ((int x, int y) step in new[] { (1, 0), (0, -1), (-1, 0), (0, 1) })
        {
            TerrainPart next = Nav.terrainPart[1 + step.x, 1 - step.y];
            int startx = Nav.pxstartx, starty = Nav.pxstarty;
            Vector3 waypoint = lipx.position;
            Vector2 there = FlyTo(new Vector3(step.x * (Nav.longitudeWidth / 2 + 600f), 1000f, step.y * (Nav.latitudeHeight / 2 + 600f)));

            // The part flown into is the centre now, around the aircraft, which was moved back by
            // one part with the waypoints; its latitude and longitude go on.
            Assert.Same(next, Nav.terrainPart[1, 1]);
            Assert.Equal(new Vector2(-Nav.longitudeWidth / 2, -Nav.latitudeHeight / 2), new Vector2(next.transform.position.x, next.transform.position.z));
            Assert.Equal((startx + 16 * step.x, starty + 16 * step.y), (Nav.pxstartx, Nav.pxstarty));
            AssertNear(there, FlyTo(Level.ActiveLevel.ActiveAircraft.transform.position), 0.001f);
            Assert.Equal(waypoint - new Vector3(step.x * Nav.longitudeWidth, 0f, step.y * Nav.latitudeHeight), lipx.position);

            // The far row is rebuilt for the new window, part by part, and stitched in 3 s.
            Assert.True(Nav.Loading && Play.Until(() => !Nav.Loading, 4f));
            Assert.True(Nav.terrainPart[1 - step.x, 1 + step.y].ValidData);
        }
    }

    [Fact]
    public void LeavingTheLoadedWindowReloadsItAndItsTopRowLeadsIntoPolarMode()
    {
        Play.Level("Mission02");
        // A start near the window's east edge: one part further east the world is reloaded.
        Nav.LoadTerrains(45.3f, 15.9f);
        Play.Seconds(0.1f);
        Assert.Equal(448, Nav.pxstartx);
        Vector2 there = FlyTo(new Vector3(Nav.longitudeWidth / 2 + 600f, 1000f, 0f));
        Assert.Equal(34, Nav.quadroStartx / 256);
        Assert.False(Nav.Loading);
        AssertNear(there, FlyTo(Level.ActiveLevel.ActiveAircraft.transform.position), 0.01f);

        // North of tile row 40 only polar mode follows the aircraft: parts 20 km wide around the
        // pole's position, where waypoints keep their own longitude.
        Nav.LoadWorld(75.3f, 10.88f);
        Nav.LoadTerrains(75.3f, 10.88f);
        Play.Seconds(0.1f);
        there = FlyTo(new Vector3(0f, 1000f, Nav.latitudeHeight / 2 + 600f));
        Assert.True(Nav.Polar);
        Assert.Equal(20000f, Nav.longitudeWidth);
        Assert.Equal("artic_forest", Nav.terrainPart[1, 1].PartData.splatPrototypes[0].texture.name);
        AssertNear(there, FlyTo(Level.ActiveLevel.ActiveAircraft.transform.position), 0.01f);
        Nav.SetWaypoint("NP", 80f, 40f);
        Assert.True(Nav.IsWaypoint("NP"));
        MapPin pin = Nav.UpdateMapPinPosition(MapTests.Place("NP", 46f, 11f, 0f), out float nm);
        AssertNear(new Vector2(80f, 40f), new Vector2(pin.Latitude, pin.Longitude), 0.01f);
        Assert.Equal(Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, Nav.Waypoints.Find("NP").position) / 1852f, nm, 3);

        // A polar part's shift moves the pole with the grid; flown 16° from the pole, the Mercator
        // world is back.
        there = FlyTo(new Vector3(0f, 1000f, -Nav.latitudeHeight / 2 - 100f));
        Assert.True(Nav.Polar && Nav.Loading);
        AssertNear(there, FlyTo(Level.ActiveLevel.ActiveAircraft.transform.position), 0.01f);
        Play.Until(() => !Nav.Loading, 4f);
        there = FlyTo(Nav.WorldPositionFromCoords(73.5f, 10.88f, 1000f));
        Assert.False(Nav.Polar);
        AssertNear(new Vector2(73.5f, 10.88f), there, 0.01f);
        AssertNear(there, FlyTo(Level.ActiveLevel.ActiveAircraft.transform.position), 0.01f);
    }

    static string Ground(TerrainPart part)
    {
        return part.PartData.splatPrototypes[0].texture.name;
    }

    [Fact]
    public void PartsBuildTheirGroundFromTheWorldTilesAndPlaceTheElementsInsideThem()
    {
        Play.Level("Mission02");
        // Land around Verona: heights from the loaded tiles, the (blank) noise faded by the cities,
        // seams shared with the neighbours, four layers, and no deep water on the ocean map.
        TerrainPart centre = Nav.terrainPart[1, 1];
        float u = (Nav.pxstartx + 16 + 8) / 512f, v = (Nav.pxstarty + 16 + 8) / 512f;
        float land = Nav.World.GetPixelBilinear(u, v).r;
        Assert.True(land > 0.102f);
        Assert.Equal(land * (1f + Nav.Noise[32 + 32 * 65] * (1f - Nav.Cities.GetPixelBilinear(u, v).r)), centre.Data[32, 32], 5);
        for (int i = 0; i < 65; i++)
        {
            Assert.Equal(centre.Data[i, 64], Nav.terrainPart[2, 1].Data[i, 0]);
            Assert.Equal(centre.Data[64, i], Nav.terrainPart[1, 0].Data[0, i]);
        }
        float[,,] layers = centre.PartData.GetAlphamaps(10, 20, 1, 1);
        Assert.Equal(1f, layers[0, 0, 0] + layers[0, 0, 1] + layers[0, 0, 2] + layers[0, 0, 3], 5);
        Assert.Equal(new Color(0f, 0f, 1f), centre.OceanMap.GetPixel(8, 8));

        // Verona's airport: its runway of 10066 ft on its platform, the idents, the hangar, the
        // radar tag on the runway; no lights by day.
        Transform airport = Nav.terrainPart[1, 0].Elements.Find("LIPX");
        Transform runway = airport.Find("runway5(Clone)");
        Assert.Equal(45f, runway.eulerAngles.y, 3);
        Assert.True(runway.Find("platform").GetComponent<Renderer>().enabled);
        Assert.Equal("04", runway.Find("le_ident").GetComponent<TextMesh>().text);
        Assert.Equal(runway.position, airport.GetComponentInChildren<TargetTag>().transform.position);
        Assert.True(airport.Find("hangar(Clone)") != null && runway.Find("runway5lights(Clone)") == null);

        // Over the sea off Florida: the carrier, a ship and a jet, and deep water; the texture
        // set of the tile under each part.
        Level level = Play.Level("Mission01");
        Assert.Equal("Carrier", level.ActiveCarrier.name);
        Assert.False(level.ActiveCarrier.transform.Find("CarrierShip/LandingLights").gameObject.activeSelf);
        Assert.Equal(new Color(1f, 0f, 1f), Nav.terrainPart[1, 1].OceanMap.GetPixel(8, 8));
        Nav.Elements.Add(new World_element { Id = "S1", ResourceName = "SHP", Latitude = 30.1f, Longitude = -84.15f });
        Nav.Elements.Add(new World_element { Id = "J1", ResourceName = "M29", Latitude = 30.12f, Longitude = -84.15f, IsAir = true });
        Nav.LoadTerrains(30.1f, -84.2f);
        Nav.LoadTerrains(30.1f, -84.2f);
        Assert.Equal("europe_forest", Ground(Nav.terrainPart[0, 1]));
        Assert.Equal("europe", Ground(Nav.terrainPart[1, 1]));
        Assert.Equal(0f, Nav.terrainPart[1, 1].Elements.Find("S1").position.y);
        Assert.Single(Nav.InstantiatedElements, e => e.name == "J1");
        Assert.Equal(1500f, Nav.Airs.Find("J1").position.y);
        Assert.Contains(level.TargetTags, t => t.Name == "S1");
        Assert.Contains(level.TargetTags, t => t.Name == "J1");
    }

    [Fact]
    public void WaypointsStandInForElementsUntilTheirPartIsLoaded()
    {
        Level level = Play.Level("Mission02");
        // LIPX is the airport's tag; its waypoint stays off. OIL1's waypoint (initWaypoints) leads
        // the radar until the depot's part is loaded, which takes over the radar.
        Assert.True(Nav.IsWaypoint("LIPX") && Nav.IsWaypoint("OIL1"));
        Assert.False(Nav.Waypoints.Find("LIPX").GetComponent<TargetTag>().enabled);
        Assert.Contains(level.TargetTags, t => t.Name == "LIPX" && t.transform.IsChildOf(Nav.terrainPart[1, 0].transform));
        level.SetRadarTargetByID("OIL1");
        TargetTag waypoint = Nav.Waypoints.Find("OIL1").GetComponent<TargetTag>();
        Assert.Same(waypoint, level.RadarCurrentWaypoint);
        FlyTo(new Vector3(0f, 1000f, Nav.latitudeHeight / 2 + 600f));
        Play.Until(() => Nav.InstantiatedElements.Exists(e => e.name == "OIL1"), 4f);
        GameObject oil = Nav.InstantiatedElements.Find(e => e.name == "OIL1");
        Assert.False(waypoint.enabled);
        Assert.Same(oil.GetComponent<TargetTag>(), level.RadarCurrentWaypoint);
        Assert.False(Nav.SetRemoteWaypoint("LIPX", true));
        Assert.True(Nav.Waypoints.Find("LIPX").GetComponent<TargetTag>().enabled);

        // Destroyed, the depot leaves the elements and takes its waypoint along.
        Nav.RemoveElement(oil);
        EngineHost.Step(Play.Frame);
        Assert.False(Nav.IsWaypoint("OIL1"));
        Assert.DoesNotContain(Nav.Elements, e => e.Id == "OIL1");
        Assert.DoesNotContain(Nav.InstantiatedElements, e => e == oil);
    }

    [Fact]
    public void AnAirElementFliesOverThePartUnderItWithItsPin()
    {
        Level level = Play.Level("Mission02");
        Vector2 here = new Vector2(Nav.CurrentLatitude, Nav.CurrentLongitude + 0.1f);
        Nav.AddAirElement(new World_element { Id = "BANDIT", ResourceName = "M29", Latitude = here.x, Longitude = here.y, IsAir = true });
        Nav.AddAirElement(new World_element { Id = "BANDIT", ResourceName = "M29", Latitude = here.x, Longitude = here.y, IsAir = true });
        GameObject bandit = Nav.Airs.Find("BANDIT").gameObject;
        Assert.Single(Nav.InstantiatedElements, e => e.name == "BANDIT");
        Vector3 at = Nav.WorldPositionFromCoords(here.x, here.y);
        float ground = Mathf.Max(0f, Nav.terrainPart[1, 1].PartTerrain.SampleHeight(at) - 1000f);
        Assert.Equal(new Vector3(at.x, ground + 1500f, at.z), bandit.transform.position);
        Assert.Contains(level.TargetTags, t => t.Name == "BANDIT" && !t.IsWaypoint);

        // Its pin reads where it is now and how far; a pin of nothing placed keeps its place.
        MapPin pin = Nav.UpdateMapPinPosition(MapTests.Place("BANDIT", 46f, 11f, 0f), out float nm);
        AssertNear(here, new Vector2(pin.Latitude, pin.Longitude), 0.001f);
        Vector2 start = new Vector2(pin.Latitude, pin.Longitude);
        Play.Seconds(2f);
        pin = Nav.UpdateMapPinPosition(pin, out nm);
        AssertNear(start + new Vector2(300f / 111120f, 0f), new Vector2(pin.Latitude, pin.Longitude), 0.0001f);
        Assert.Equal(Vector3.Distance(level.ActiveAircraft.transform.position, bandit.transform.position) / 1852f, nm, 3);
        Nav.UpdateMapPinDistance(MapTests.Place("X", 46f, 11f, 0f), out nm);
        Assert.Equal(MngMain.Distance(Nav.CurrentLatitude, Nav.CurrentLongitude, 46f, 11f) / 1.852f, nm, 3);
    }
}
