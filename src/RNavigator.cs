/*
 * Streams terrain around the active aircraft, either on a Mercator pixel grid 16384 pixels wide or
 * on a flat frame around a pole, and converts between latitude/longitude and world positions.
 * LoadWorld reads a 512-pixel window made of four 256-pixel height, city and detail tiles from
 * Resources. LoadTerrains then lays nine TerrainPart objects out as a 3×3 grid around the origin,
 * and FixedUpdate recomputes the aircraft's coordinates on every physics step. When the aircraft
 * passes a grid edge, the far row or column of parts is recycled and reloaded and the aircraft,
 * camera and markers are moved back by one part; near the window's edge the whole window is
 * reloaded instead. The Loading flag is set before each shift and cleared by the setNeighbors
 * coroutine, and no new shift starts while it is set.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// FixedUpdate and the shift methods read Level.ActiveLevel.ActiveAircraft and CameraGroup without
/// null checks, so an active level with an aircraft has to exist while this component updates.
/// </summary>
public class RNavigator : MonoBehaviour
{
    /// <summary>
    /// Initialize reads the alpha of the lower-left 65×65 pixels with GetPixel, so the texture has
    /// to be readable and at least that large.
    /// </summary>
    public Texture2D NoiseTexture;
    /// <summary>
    /// Terrain1 to Terrain9 fill the grid in reading order: Terrain1–3 form the northern row from
    /// west to east and Terrain7–9 the southern row. Shifts reorder terrainPart but leave these
    /// fields as they were.
    /// </summary>
    public TerrainPart Terrain1;
    public TerrainPart Terrain2;
    public TerrainPart Terrain3;
    public TerrainPart Terrain4;
    public TerrainPart Terrain5;
    public TerrainPart Terrain6;
    public TerrainPart Terrain7;
    public TerrainPart Terrain8;
    public TerrainPart Terrain9;
	/// <summary>
	/// Needs a Renderer, a CyvavanWaterMove and a BoxCollider: LoadWorld swaps its material and
	/// map, and LowerOcean moves its collider.
	/// </summary>
	public Transform Ocean;
	/// <summary>
	/// LoadTerrains picks the materials and heights of both cloud layers from the active
	/// WeatherSet.
	/// </summary>
	public Transform CloudsLayer1Transform;
	public Transform CloudsLayer2Transform;


	/// <summary>
	/// Holds every element passed to AddAirElement, including those whose object already existed.
	/// initWaypoints walks this list to rebuild waypoints, and RemoveElement drops entries by Id.
	/// </summary>
	[HideInInspector]
    public List<World_element> Elements = new List<World_element>();

    /// <summary>
    /// Emptied by LoadWorld and LoadPolar, then filled from the detail JSON of each loaded tile.
    /// </summary>
    [HideInInspector]
    public List<World_airport> Airports = new List<World_airport>();

    /// <summary>
    /// Holds 65×65 alpha samples in row-major order: pixel (3, 2) is stored at 3 + 2*65 = 133.
    /// </summary>
    [HideInInspector]
    public float[] Noise;

    /// <summary>
    /// Left edge, in pixels inside the 512-pixel window, of the 48-pixel strip that the three
    /// terrain columns cover at 16 pixels each. LoadTerrains snaps it to a multiple of 16 and each
    /// side shift moves it by 16; the window is reloaded once it falls below 20 or rises above 440.
    /// </summary>
    [HideInInspector]
    public int pxstartx = 256;

    /// <summary>
    /// Bottom edge of the same strip. Pixel y grows northwards, so up() follows a step of +16 and
    /// down() a step of −16, with the same reload limits of 440 and 20.
    /// </summary>
    [HideInInspector]
    public int pxstarty = 256;

	/// <summary>
	/// A 48×48 texture made of 3×3 blocks of 16 pixels, one block per terrain part. Texture rows
	/// 32–47 hold grid row 0, because texture y runs upward.
	/// </summary>
	[HideInInspector]
	public Texture2D OceanMap;

    /// <summary>
    /// Indexed [column, row], with column 0 to the west (negative x) and row 0 to the north
    /// (positive z). Shifts permute this array, so this array, not Terrain1–9, tells where each
    /// part sits.
    /// </summary>
    [HideInInspector]
    public TerrainPart[,] terrainPart = new TerrainPart[3, 3];

    /// <summary>
    /// Texture set name for each 256-pixel quadrant of the window, indexed by the tile offsets used
    /// in LoadWorldPart.
    /// </summary>
    private string[,] textureSet = new string[2, 2];

    /// <summary>
    /// Set by each loaded tile that has detail data, so when several tiles have such data the last
    /// of the four LoadWorldPart calls decides the value.
    /// </summary>
    [HideInInspector]
    public string WorldArea;

    /// <summary>
    /// A 512×512 height image built from four tiles: the lower-left 256-pixel block comes from tile
    /// (quadro_x, quadro_y) and the upper-right block from (quadro_x+1, quadro_y+1).
    /// </summary>
    [HideInInspector]
    public Texture2D World;

    /// <summary>
    /// Set in the constructor, so it refers to the last RNavigator constructed. initWaypoints calls
    /// SetWaypoint through this field rather than through this.
    /// </summary>
    [HideInInspector]
    public static RNavigator ActiveNavigator;

    /// <summary>
    /// Updated on each FixedUpdate from the aircraft's position, and used as the target point of
    /// every reload and polar switch.
    /// </summary>
    [HideInInspector]
    public float CurrentLatitude;

    [HideInInspector]
    public float CurrentLongitude;

    /// <summary>
    /// In Mercator mode these hold the coordinates at the centre of the 512-pixel window. LoadPolar
    /// sets latitude to ±90 and longitude to 0.
    /// </summary>
    [HideInInspector]
    public float MapCenterLongitude;

    [HideInInspector]
    public float MapCenterLatitude;

    /// <summary>
    /// North–south span of the window: the degrees between its bottom and top edges times 111120.
    /// LoadPolar sets it to zero.
    /// </summary>
    [HideInInspector]
    public float LatitudeMapExt;

    /// <summary>
    /// Objects created by AddAirElement, matched by name against element and waypoint Ids. The list
    /// is created in Initialize, so AddAirElement, SetWaypoint and the lookup methods depend on
    /// Initialize having run.
    /// </summary>
    [HideInInspector]
    public List<GameObject> InstantiatedElements;

    /// <summary>
    /// Found by name in Initialize. Every grid shift moves the children of Waypoints and Airs, and
    /// LoadTerrains destroys the children of Waypoints.
    /// </summary>
    [HideInInspector]
    public Transform Waypoints;

    [HideInInspector]
    public Transform Airs;

    /// <summary>
    /// Built like World but from the city tiles, with the same quadrant layout.
    /// </summary>
    [HideInInspector]
    public Texture2D Cities;

    /// <summary>
    /// Selects the polar frame in FixedUpdate, WorldPositionFromCoords, the map-pin methods and
    /// GetTerrainTextureOver. LoadPolar sets it and LoadWorld clears it.
    /// </summary>
    [HideInInspector]
    public bool Polar = false;

    /// <summary>
    /// World size of one terrain part along x. LoadWorld sets it to cos(|centre latitude|) * 39103,
    /// which gives 39103 at the equator and about 19552 at 60°. LoadPolar sets it to 20000.
    /// </summary>
    [HideInInspector]
    public float longitudeWidth;

    /// <summary>
    /// Size of one part along z. It is given the same value as longitudeWidth in both modes, so the
    /// parts are square.
    /// </summary>
    [HideInInspector]
    public float latitudeHeight;

    /// <summary>
    /// Net number of side shifts since the last LoadTerrains: right() adds one and left() subtracts
    /// one.
    /// </summary>
    [HideInInspector]
    public int pxoffsetx;

    /// <summary>
    /// Net number of vertical shifts since the last LoadTerrains: up() adds one and down()
    /// subtracts one.
    /// </summary>
    [HideInInspector]
    public int pxoffsety;

    /// <summary>
    /// Global pixel of the window's left edge, equal to quadro_x * 256. It is −256 when LoadWorld
    /// steps west of column 0, and CalculateLongitudeFromPixel folds such values back into range.
    /// </summary>
    [HideInInspector]
    public int quadroStartx;

    /// <summary>
    /// Equal to quadro_y * 256. quadro_y is clamped to 0..40, so the window stays between pixel 0
    /// and pixel 10752.
    /// </summary>
    [HideInInspector]
    public int quadroStarty;

    /// <summary>
    /// In polar mode, the world-space bearing from the aircraft toward the pole, with 180 added
    /// near the south pole; LoadWorld resets it to 0. Leaving polar mode subtracts it from the
    /// aircraft's yaw.
    /// </summary>
    [HideInInspector]
    public float PoleHeading;

    /// <summary>
    /// Set before each grid shift and cleared at the end of setNeighbors. FixedUpdate starts no
    /// shift while it is set.
    /// </summary>
    [HideInInspector]
    public bool Loading;

    private bool initialized = false;

    /// <summary>
    /// Column index of the 256-pixel tile at the window's lower-left; LoadWorldPart builds tile
    /// file names from it.
    /// </summary>
    private int quadro_x;

    private int quadro_y;

    /// <summary>
    /// Longitude at the moment polar mode began. Polar longitudes are computed as this value minus
    /// the bearing to the pole.
    /// </summary>
    private float polarStartLongitude;

    /// <summary>
    /// World position of the pole in polar mode. Each grid shift moves it by one part, like the
    /// other followers.
    /// </summary>
    private Vector3 poloPosition = Vector3.zero;

    /// <summary>
    /// Registers this instance as ActiveNavigator as soon as it is constructed, so the last
    /// instance constructed takes the static field.
    /// </summary>
    public RNavigator()
	{
        ActiveNavigator = this;
    }

	/// <summary>
	/// LoadWorld calls this first. The first call copies the noise, builds terrainPart and finds
	/// the Waypoints and Airs objects; later calls return at once, so the terrainPart order left by
	/// earlier shifts is kept.
	/// </summary>
	public void Initialize() 
	{
		if (!initialized)
		{
			Noise = new float[4225];
			for (int i = 0; i < 65; i++)
			{
				for (int j = 0; j < 65; j++)
				{
					// GetPixel takes x first, so j is the column and i the row; only the alpha
					// channel is kept.
					Noise[j + i * 65] = NoiseTexture.GetPixel(j, i).a;
				}
			}

			initialized = true;

			// Row 0 is the northern row, which matches the positive z that LoadTerrains gives it.
			terrainPart[0, 0] = Terrain1;
			terrainPart[1, 0] = Terrain2;
			terrainPart[2, 0] = Terrain3;
			terrainPart[0, 1] = Terrain4;
			terrainPart[1, 1] = Terrain5;
			terrainPart[2, 1] = Terrain6;
			terrainPart[0, 2] = Terrain7;
			terrainPart[1, 2] = Terrain8;
			terrainPart[2, 2] = Terrain9;

			// GameObject.Find returns null when no active object has the name, and reading
			// .transform then throws, so both objects have to be present and active.
			Waypoints = GameObject.Find("Waypoints").transform;
			Airs = GameObject.Find("Airs").transform;
            InstantiatedElements = new List<GameObject>();
		}
    }

    /// <summary>
    /// Mercator y: 5376 + R * ln((1 + sin φ) / cos φ), where R = 16384 / (2π) ≈ 2607.59. The
    /// equator maps to 5376 and y rises northwards; at 45° the log term is ln(2.4142) ≈ 0.8814,
    /// giving about 7674. At ±90° cos is zero and the result is not finite.
    /// </summary>
    public float CalculatePixelFromLatitude(float lat)
    {
        return 5376f + 2607.5945f * Mathf.Log((1f + Mathf.Sin(lat * Mathf.Deg2Rad)) / Mathf.Cos(lat * Mathf.Deg2Rad));
    }

    /// <summary>
    /// Inverse of CalculatePixelFromLatitude: φ = asin(tanh((y − 5376) / R)), with tanh computed in
    /// double. Pixel 7674 gives about 45°, and pixel 10752, the top of the highest window, gives
    /// about 75.5°.
    /// </summary>
    public float CalculateLatitudeFromPixel(float y)
    {
		return (Mathf.Asin ((float)System.Math.Tanh ((y - 5376d) / 2607.594515054685))) * 180 / Mathf.PI;
    }

    /// <summary>
    /// Linear mapping: −180° goes to pixel 0, 0° to 8192 and 180° to 16384, which gives 64 tile
    /// columns of 256 pixels.
    /// </summary>
    public float CalculatePixelFromLongitude(float lon)
    {
        return (180f + lon) / 360f * 16384f;
    }

    /// <summary>
    /// Inverse of the linear mapping, with one wrap. Pixel −128 gives −182.8125, which becomes
    /// 177.1875, so windows that start west of pixel 0 still yield valid longitudes. Only one lap
    /// is folded back.
    /// </summary>
    public float CalculateLongitudeFromPixel(float x)
    {
        float longitude = -180f + x / 16384f * 360f;
        if (longitude > 180f)
        {
            longitude -= 360f;
        }
        else if (longitude < -180f)
        {
            longitude += 360f;
        }
        return longitude;
    }

    /// <summary>
    /// Rebuilds the 512-pixel window around (lat, lon) and leaves polar mode. It fills only World,
    /// Cities, textureSet, Airports and the ocean setup, so LoadTerrains has to follow to place the
    /// terrain.
    /// </summary>
    public void LoadWorld(float lat, float lon)
    {
		Initialize();
		Debug.Log ("NON POLAR");
		Debug.Log (lat);
        Polar = false;
        PoleHeading = 0f;
        float yPixel = CalculatePixelFromLatitude(lat);
        float xPixel = CalculatePixelFromLongitude(lon);
        // For lat 0 and lon 0: xPixel is 8192 and yPixel is 5376, so quadro_x is 32 and quadro_y
        // is 21.
        quadro_x = Mathf.FloorToInt(xPixel / 256f);
        quadro_y = Mathf.Min(40, Mathf.FloorToInt(yPixel / 256f));
        World = new Texture2D(512, 512, TextureFormat.RGB24, false);
        Cities = new Texture2D(512, 512, TextureFormat.RGB24, false);
        // The point's position inside its tile, less 20. In the example both values are 0 − 20 =
        // −20.
        pxstartx = Mathf.FloorToInt(xPixel - (quadro_x * 256)) - 20;
        pxstarty = Mathf.FloorToInt(yPixel - (quadro_y * 256)) - 20;
        // Below 128 the window starts one tile earlier, which keeps the point away from the
        // window's low edge. The example becomes quadro (31, 20), with both pxstart values at 236.
        if (pxstartx < 128)
        {
            quadro_x--;
            pxstartx += 256;
        }
        if (pxstarty < 128)
        {
            quadro_y--;
            pxstarty += 256;
        }
        // The clamp comes after the decrement, so the bottom window starts at pixel 0 and the top
        // window (tiles 40 and 41) ends at 10752. quadro_x is not clamped because LoadWorldPart
        // wraps columns.
        quadro_y = Mathf.Clamp(quadro_y, 0, 40);
        quadroStartx = quadro_x * 256;
        quadroStarty = quadro_y * 256;
        // The window centre lies 256 pixels in from its corner. In the example, pixel (8192, 5376)
        // gives longitude 0 and latitude 0.
        MapCenterLongitude = CalculateLongitudeFromPixel(quadroStartx + 256);
        MapCenterLatitude = CalculateLatitudeFromPixel(quadroStarty + 256);
        float latitudeBottom = CalculateLatitudeFromPixel(quadroStarty);
        float latitudeTop = CalculateLatitudeFromPixel(quadroStarty + 512);
        // DeltaAngle gives the signed difference in degrees between the bottom and top edges.
        LatitudeMapExt = Mathf.DeltaAngle(latitudeBottom, latitudeTop) * 111120f;
        longitudeWidth = Mathf.Cos(Mathf.Abs(MapCenterLatitude) * Mathf.Deg2Rad) * 39103f;
        latitudeHeight = Mathf.Cos(Mathf.Abs(MapCenterLatitude) * Mathf.Deg2Rad) * 39103f;
        // Emptied before the four tiles append their airports, so a reload keeps no airports from
        // the previous window.
        Airports = new List<World_airport>();
        // Offset (0, 0) fills the lower-left quadrant of World and Cities and offset (1, 1) the
        // upper-right.
        LoadWorldPart(0, 0);
        LoadWorldPart(0, 1);
        LoadWorldPart(1, 0);
        LoadWorldPart(1, 1);
		Ocean.GetComponent<Renderer> ().material = WeatherSet.ActiveWeatherSet.OceanMaterial;
		// Stays blank until setNeighbors copies the ocean maps of the nine parts into it.
		OceanMap = new Texture2D (48, 48, TextureFormat.RGB24, false);
		OceanMap.wrapMode = TextureWrapMode.Repeat;
		// The map is bound after the material swap so that it lands on the WeatherSet's material.
		Ocean.GetComponent<Renderer> ().material.SetTexture ("_WaterMap", OceanMap);
		// Three part heights, the span of the 3×3 grid.
		Ocean.GetComponent<CyvavanWaterMove> ().SetWaterMapSize (latitudeHeight * 3f);
    }

	/// <summary>
	/// Resets the 3×3 grid for (lat, lon) in whichever mode is active, after LoadWorld or
	/// LoadPolar. It loads all nine parts, then starts setNeighbors and initWaypoints, which finish
	/// the setup later.
	/// </summary>
	public void LoadTerrains(float lat, float lon)
	{
		// All waypoint objects are destroyed here; initWaypoints recreates them from Elements at
		// positions in the new frame.
		foreach (Transform waypoint in Waypoints)
		{
			Destroy (waypoint.gameObject);
		}
		CurrentLatitude = lat;
		CurrentLongitude = lon;

		// In polar mode pxstartx and pxstarty are left as they were.
		if (!Polar) 
		{
			float yPixel = this.CalculatePixelFromLatitude (lat);
			float xPixel = this.CalculatePixelFromLongitude (lon);
			// Snaps the strip so the middle column covers the point. With xPixel 8192 and
			// quadroStartx 7936, (256 − 16) / 16 = 15, so pxstartx is 240 and the middle column
			// spans window pixels 256–272.
			this.pxstartx = (Mathf.FloorToInt ((xPixel - this.quadroStartx - 16f) / 16f) * 16);
			this.pxstarty = (Mathf.FloorToInt ((yPixel - this.quadroStarty - 16f) / 16f) * 16);


		}
		// The shift counters start again from this fresh layout.
		this.pxoffsetx = 0;
		this.pxoffsety = 0;


        // Each part's position is its lowest-x, lowest-z corner, so the middle part spans
        // −w/2..w/2 on both axes. GetTerrainPartOver uses the same bounds.
        terrainPart[0, 0].transform.localPosition = new Vector3(-longitudeWidth/2*3, 0, latitudeHeight/2);
        terrainPart[1, 0].transform.localPosition = new Vector3(-longitudeWidth/2, 0, latitudeHeight/2);
        terrainPart[2, 0].transform.localPosition = new Vector3(longitudeWidth/2, 0, latitudeHeight/2);

        terrainPart[0, 1].transform.localPosition = new Vector3(-longitudeWidth/2*3, 0, -latitudeHeight/2);
        terrainPart[1, 1].transform.localPosition = new Vector3(-longitudeWidth/2, 0, -latitudeHeight/2);
        terrainPart[2, 1].transform.localPosition = new Vector3(longitudeWidth/2, 0, -latitudeHeight/2);
        
        terrainPart[0, 2].transform.localPosition = new Vector3(-longitudeWidth/2*3, 0, -latitudeHeight/2*3);
        terrainPart[1, 2].transform.localPosition = new Vector3(-longitudeWidth/2, 0, -latitudeHeight/2*3);
        terrainPart[2, 2].transform.localPosition = new Vector3(longitudeWidth/2, 0, -latitudeHeight/2*3);

        Terrain1.InitTerrain();
        Terrain2.InitTerrain();
        Terrain3.InitTerrain();
        Terrain4.InitTerrain();
        Terrain5.InitTerrain();
        Terrain6.InitTerrain();
        Terrain7.InitTerrain();
        Terrain8.InitTerrain();
        Terrain9.InitTerrain();

        // LoadTerrain's second argument counts rows from the south, so grid row 0 passes 2 and row
        // 2 passes 0.
        terrainPart[0, 0].LoadTerrain(0, 2);
        terrainPart[1, 0].LoadTerrain(1, 2);
        terrainPart[2, 0].LoadTerrain(2, 2);

        terrainPart[0, 1].LoadTerrain(0, 1);
        terrainPart[1, 1].LoadTerrain(1, 1);
        terrainPart[2, 1].LoadTerrain(2, 1);
        
        terrainPart[0, 2].LoadTerrain(0, 0);
        terrainPart[1, 2].LoadTerrain(1, 0);
        terrainPart[2, 2].LoadTerrain(2, 0);

        // Both coroutines start after the parts are loaded. setNeighbors also fills OceanMap and
        // clears Loading.
        StartCoroutine(setNeighbors(0));

		StartCoroutine(initWaypoints(0));

		//Clouds
		if (WeatherSet.ActiveWeatherSet.CloudsLayerIntensity < 0.4f)
		{
			// Below 0.4 both layers are hidden; from 0.4 up to 0.8 the first pair of materials is
			// used, and 0.8 or more uses the second pair.
			CloudsLayer1Transform.gameObject.SetActive(false);
			CloudsLayer2Transform.gameObject.SetActive(false);
		}
		else if (WeatherSet.ActiveWeatherSet.CloudsLayerIntensity >= 0.4f && WeatherSet.ActiveWeatherSet.CloudsLayerIntensity < 0.8f)
		{
			CloudsLayer1Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer1Material;
			CloudsLayer2Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer1aMaterial;
		}
		else
		{
			CloudsLayer1Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer2Material;
			CloudsLayer2Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer2aMaterial;
		}
		// With CloudsHeight 300, layer 1 sits at 1200. Layer 2 sits at 1250 when CloudsLayerDouble
		// is set, otherwise at 900 + 600 = 1500.
		CloudsLayer1Transform.localPosition = new Vector3(0, 900f + WeatherSet.ActiveWeatherSet.CloudsHeight, 0);
		if (WeatherSet.ActiveWeatherSet.CloudsLayerDouble)
			CloudsLayer2Transform.localPosition = new Vector3(0, 900f + WeatherSet.ActiveWeatherSet.CloudsHeight + 50, 0);
		else
			CloudsLayer2Transform.localPosition = new Vector3(0, 900f + WeatherSet.ActiveWeatherSet.CloudsHeight * 2, 0);

        // Asks Unity to unload assets that are no longer referenced once the reload is done.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// x and y are pixels inside the 512-pixel window, and each 256-pixel quadrant returns the
    /// texture set of the tile loaded there; for example, (300, 100) gives textureSet[1, 0]. In
    /// polar mode every point returns "polar".
    /// </summary>
    public string GetTerrainTextureOver(float x, float y)
    {
        if (Polar)
        {
            return "polar";
        }
        if (x < 256f && y < 256f)
        {
            return textureSet[0, 0];
        }
        if (x >= 256f && y < 256f)
        {
            return textureSet[1, 0];
        }
        if (x < 256f && y >= 256f)
        {
            return textureSet[0, 1];
        }
        return textureSet[1, 1];
    }

    /// <summary>
    /// Loads the tile at quadro plus the offset into the matching quadrant of World and Cities.
    /// When a details file exists, it also sets that quadrant's texture set and WorldArea and
    /// appends the tile's airports, runways and buildings.
    /// </summary>
    private void LoadWorldPart(int offsetx, int offsety)
    {
        int x = quadro_x + offsetx;
        int y = quadro_y + offsety;
        // Columns wrap across the 64-tile width so a window can straddle ±180°. Rows do not wrap
        // and depend on the 0..40 clamp in LoadWorld.
        if (x > 63)
        {
            x = 0;
        }
        else if (x < 0)
        {
            x = 63;
        }
        // Names use two-digit indices: column 5, row 21 reads world/heights/heightdata_05_21.
        TextAsset textAsset = (Resources.Load(string.Format("world/heights/heightdata_{0:00}_{1:00}", x, y), typeof(TextAsset)) as TextAsset);
        // A missing height tile falls back to the asset heightdata_0.
        if (textAsset == null)
        {
            textAsset = (Resources.Load("world/heights/heightdata_0", typeof(TextAsset)) as TextAsset);
        }
		Texture2D tile = new Texture2D (256, 256, TextureFormat.RGB24, false);
		// LoadImage resizes the texture to the decoded image, and the SetPixels call below writes
		// a 256×256 block, so the tile image has to be 256×256.
		ImageConversion.LoadImage (tile, textAsset.bytes);
        World.SetPixels(256 * offsetx, 256 * offsety, 256, 256, tile.GetPixels());
        World.Apply();
        textAsset = (Resources.Load(string.Format("world/cities/citydata_{0:00}_{1:00}", x, y), typeof(TextAsset)) as TextAsset);
        if (textAsset == null)
        {
            textAsset = (Resources.Load("world/heights/heightdata_0", typeof(TextAsset)) as TextAsset);
        }
		tile = new Texture2D (256, 256, TextureFormat.RGB24, false);
		ImageConversion.LoadImage (tile, textAsset.bytes);
        Cities.SetPixels(256 * offsetx, 256 * offsety, 256, 256, tile.GetPixels());
        Cities.Apply();
        // Tiles without a details file keep this default texture set.
        textureSet[offsetx, offsety] = "europe";
        // The details file is optional; without it the tile adds no airports.
        textAsset = (Resources.Load(string.Format("world/details/detailsdata_{0:00}_{1:00}", x, y), typeof(TextAsset)) as TextAsset);
        if (textAsset != null)
        {
			// Expected shape: Detail holds TextureSet, Area and an Airport array, and each airport
			// holds Ident, Name, Latitude, Longitude, Heading, BaseType, Offset, a Runway array
			// and a Buildings array. If either array is missing, the cast yields null and its
			// foreach throws.
			JObject jObject = JObject.Parse(textAsset.text);
			textureSet[offsetx, offsety] = (string)jObject["Detail"]["TextureSet"];
            WorldArea = MngMain.GetWorldArea((string)jObject["Detail"]["Area"]);

            Debug.Log(textureSet[offsetx, offsety]);
            foreach (JToken airport in (JArray)jObject["Detail"]["Airport"])
            {
				string offset = "";
                World_airport world_airport = new World_airport();
                world_airport.Ident = (string)airport["Ident"];
                world_airport.Name = (string)airport["Name"];
                world_airport.Latitude = (float)airport["Latitude"];
                world_airport.Longitude = (float)airport["Longitude"];
                world_airport.Heading = (float)airport["Heading"];
                world_airport.BaseType = (string)airport["BaseType"];
                offset = (string)airport["Offset"];
                // The offset is "x;z", with a full stop for the decimal point whatever the culture.
                world_airport.Offset = new Vector3(Single.Parse(offset.Split(';')[0], System.Globalization.CultureInfo.InvariantCulture), 0.1f, Single.Parse(offset.Split(';')[1], System.Globalization.CultureInfo.InvariantCulture));
                Airports.Add(world_airport);
                // Only the first runway of an airport whose BaseType is not "4" is marked
                // Platform.
                bool platform = true;
                foreach (JToken runway in (JArray)airport["Runway"])
                {
                    World_runway world_runway = new World_runway();
                    world_runway.Name = "runway0";
                    world_runway.Heading = (float)runway["Heading"];
                    world_runway.Lenght = (float)runway["Lenght"];
                    string idents = (string)runway["Idents"];
                    // Idents has the form "HE;LE", and the parts before and after ';' go to
                    // HEIdent and LEIdent. A value without ';' throws IndexOutOfRangeException on
                    // the second index.
                    world_runway.HEIdent = idents.Split(';')[0];
                    world_runway.LEIdent = idents.Split(';')[1];
                    float lengthMeters = 0f;
                    offset = (string)runway["Offset"];
                    // Runways sit 0.2 above the offset plane, or 4.8 below it when BaseType is
                    // "4".
                    float heightOffset = 0.2f;
                    if (world_airport.BaseType == "4")
                    {
                        heightOffset = -4.8f;
                    }
                    world_runway.Offset = new Vector3(Single.Parse(offset.Split(';')[0], System.Globalization.CultureInfo.InvariantCulture), heightOffset, Single.Parse(offset.Split(';')[1], System.Globalization.CultureInfo.InvariantCulture));
                    // The length is scaled by 0.305 and sorted into 500-unit steps starting at
                    // 750. Lenght 6000 gives 1830, which falls in 1750–2250 and gives the name
                    // runway3; anything under 750 keeps runway0.
                    lengthMeters = world_runway.Lenght * 0.305f;
                    if (lengthMeters >= 750f && lengthMeters < 1250f)
                    {
                        world_runway.Name = "runway1";
                    }
                    else if (lengthMeters >= 1250f && lengthMeters < 1750f)
                    {
                        world_runway.Name = "runway2";
                    }
                    else if (lengthMeters >= 1750f && lengthMeters < 2250f)
                    {
                        world_runway.Name = "runway3";
                    }
                    else if (lengthMeters >= 2250f && lengthMeters < 2750f)
                    {
                        world_runway.Name = "runway4";
                    }
                    else if (lengthMeters >= 2750f && lengthMeters < 3250f)
                    {
                        world_runway.Name = "runway5";
                    }
                    else if (lengthMeters >= 3250f && lengthMeters < 3750f)
                    {
                        world_runway.Name = "runway6";
                    }
                    else if (lengthMeters >= 3750f && lengthMeters < 4250f)
                    {
                        world_runway.Name = "runway7";
                    }
                    else if (lengthMeters >= 4250f)
                    {
                        world_runway.Name = "runway8";
                    }
                    if (platform && world_airport.BaseType != "4")
                    {
                        platform = false;
                        world_runway.Platform = true;
                    }
                    world_runway.Type = (string)runway["Type"];
                    world_airport.Runways.Add(world_runway);
                }
                // Each building keeps its name and an offset at height 0.1, the same height as the
                // airport offset.
                foreach (JToken building in (JArray)airport["Buildings"])
                {
                    World_building world_building = new World_building();
                    world_building.Name = (string)building["Name"];
                    offset = (string)building["Offset"];
                    world_building.Offset = new Vector3(Single.Parse(offset.Split(';')[0], System.Globalization.CultureInfo.InvariantCulture), 0.1f, Single.Parse(offset.Split(';')[1], System.Globalization.CultureInfo.InvariantCulture));
                    world_airport.Buildings.Add(world_building);
                }
            }
        }
    }

	/// <summary>
	/// Waits delay seconds, then recreates a waypoint for each element flagged IsWaypoint.
	/// LoadTerrains starts it after destroying the old waypoint objects.
	/// </summary>
	private IEnumerator initWaypoints(float delay)
	{
		yield return new WaitForSeconds(delay);
		foreach (World_element element in Elements)
		{
            if (element.IsWaypoint)
			    ActiveNavigator.SetWaypoint (element.Id, element.Latitude, element.Longitude);
		}
	}

    /// <summary>
    /// Links each part's terrain to its current grid neighbours, with null on the grid's outer
    /// edges, then rebuilds OceanMap and clears Loading. After a shift it runs with a 3-second
    /// delay, so Loading stays set for at least that long.
    /// </summary>
    private IEnumerator setNeighbors(float delay)
    {
        yield return new WaitForSeconds(delay);
        terrainPart[0, 0].PartTerrain.SetNeighbors(right: terrainPart[1, 0].PartTerrain, top: null, left: null, bottom: terrainPart[0, 1].PartTerrain);
        terrainPart[1, 0].PartTerrain.SetNeighbors(right: terrainPart[2, 0].PartTerrain, top: null, left: terrainPart[0, 0].PartTerrain, bottom: terrainPart[1, 1].PartTerrain);
        terrainPart[2, 0].PartTerrain.SetNeighbors(right: null, top: null, left: terrainPart[1, 0].PartTerrain, bottom: terrainPart[2, 1].PartTerrain);

        terrainPart[0, 1].PartTerrain.SetNeighbors(right: terrainPart[1, 1].PartTerrain, top: terrainPart[0, 0].PartTerrain, left: null, bottom: terrainPart[0, 2].PartTerrain);
        terrainPart[1, 1].PartTerrain.SetNeighbors(right: terrainPart[2, 1].PartTerrain, top: terrainPart[1, 0].PartTerrain, left: terrainPart[0, 1].PartTerrain, bottom: terrainPart[1, 2].PartTerrain);
        terrainPart[2, 1].PartTerrain.SetNeighbors(right: null, top: terrainPart[2, 0].PartTerrain, left: terrainPart[1, 1].PartTerrain, bottom: terrainPart[2, 2].PartTerrain);

        terrainPart[0, 2].PartTerrain.SetNeighbors(right: terrainPart[1, 2].PartTerrain, top: terrainPart[0, 1].PartTerrain, left: null, bottom: null);
        terrainPart[1, 2].PartTerrain.SetNeighbors(right: terrainPart[2, 2].PartTerrain, top: terrainPart[1, 1].PartTerrain, left: terrainPart[0, 2].PartTerrain, bottom: null);
        terrainPart[2, 2].PartTerrain.SetNeighbors(right: null, top: terrainPart[2, 1].PartTerrain, left: terrainPart[1, 2].PartTerrain, bottom: null);

		// Ocean
		OceanMap.SetPixels(0, 32, 16, 16, terrainPart[0, 0].OceanMap.GetPixels());
		OceanMap.SetPixels(16, 32, 16, 16, terrainPart[1, 0].OceanMap.GetPixels());
		OceanMap.SetPixels(32, 32, 16, 16, terrainPart[2, 0].OceanMap.GetPixels());

		OceanMap.SetPixels(0, 16, 16, 16, terrainPart[0, 1].OceanMap.GetPixels());
		OceanMap.SetPixels(16, 16, 16, 16, terrainPart[1, 1].OceanMap.GetPixels());
		OceanMap.SetPixels(32, 16, 16, 16, terrainPart[2, 1].OceanMap.GetPixels());

		OceanMap.SetPixels(0, 0, 16, 16, terrainPart[0, 2].OceanMap.GetPixels());
		OceanMap.SetPixels(16, 0, 16, 16, terrainPart[1, 2].OceanMap.GetPixels());
		OceanMap.SetPixels(32, 0, 16, 16, terrainPart[2, 2].OceanMap.GetPixels());

		// Grid row 0 was written to texture rows 32–47 because texture y runs upward. Each part's
		// OceanMap has to be 16×16 for these block copies.
		OceanMap.Apply();

		Loading = false;
    }

    /// <summary>
    /// Switches to the polar frame at the current position without loading any tiles, so
    /// LoadTerrains has to follow. The pole is placed on the z axis at 111656 units per degree
    /// still to go: from 80° north it sits at z = 1116560, from 80° south at z = −1116560.
    /// </summary>
    public void LoadPolar()
    {
        Polar = true;
        polarStartLongitude = CurrentLongitude;
        if (CurrentLatitude > 0f)
        {
            poloPosition = new Vector3(0f, 0f, 111656f * (90f - CurrentLatitude));
            MapCenterLatitude = 90f;
        }
        else
        {
            poloPosition = new Vector3(0f, 0f, 111656f * (-90f - CurrentLatitude));
            MapCenterLatitude = -90f;
        }
        MapCenterLongitude = 0f;
        LatitudeMapExt = 0f;
        longitudeWidth = 20000f;
        latitudeHeight = 20000f;
        pxoffsetx = 0;
        pxoffsety = 0;
        // Polar mode loads no tile data, so it keeps no airports.
        Airports = new List<World_airport>();
    }

	/// <summary>
	/// Called when the aircraft leaves the grid northwards in polar mode. More than 16° from the
	/// pole it switches back to Mercator; otherwise the pole moves along with the grid and up()
	/// shifts it.
	/// </summary>
	private void upPolar()
	{

		if (Mathf.Abs (MapCenterLatitude - CurrentLatitude) > 16f) {
			Debug.Log (PoleHeading);
			Debug.Log (Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			// The aircraft's yaw becomes yaw − PoleHeading; for example, yaw 50 with PoleHeading
			// 30 gives 20.
			float ang = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
            Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x, -ang, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
            // The camera is made relative to the aircraft and turned about the origin. After the
            // reload it is added back at the aircraft's new position, so its offset survives the
            // change of frame.
            Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x - Level.ActiveLevel.ActiveAircraft.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z - Level.ActiveLevel.ActiveAircraft.transform.position.z);
			Level.ActiveLevel.CameraGroup.transform.RotateAround (Vector3.zero, Vector3.up, -ang);
			// LoadWorld clears Polar, so LoadTerrains and WorldPositionFromCoords then work in the
			// Mercator frame.
			LoadWorld (CurrentLatitude, CurrentLongitude);
			LoadTerrains (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.ActiveAircraft.transform.position = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y);
			Level.ActiveLevel.CameraGroup.transform.position += new Vector3 (Level.ActiveLevel.ActiveAircraft.transform.position.x, 0f, Level.ActiveLevel.ActiveAircraft.transform.position.z);
			if (Level.ActiveLevel.MapMode) {
				// In map mode, Start is sent again to the view manager and the map lines so they
				// rebuild for the new frame.
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     
		} 
		else
		{
			Loading = true;
			// The pole moves one part south, the same as every object that up() shifts.
			poloPosition = new Vector3 (poloPosition.x, poloPosition.y, poloPosition.z - latitudeHeight);
			up ();
		}
	}

	/// <summary>
	/// Once pxstarty exceeds 440 the window is reloaded, or polar mode begins if the window is
	/// already at the top tile row (quadro_y 40). Otherwise the strip moves 16 pixels north and
	/// up() shifts the grid.
	/// </summary>
	private void upMercator()
	{
		if (pxstarty > 440) {
			if (quadro_y == 40) {
				Debug.Log ("POLAR");
				LoadPolar ();
				LoadTerrains (CurrentLatitude, CurrentLongitude);
			} 
			else 
			{
				Debug.Log ("RELOAD");
				LoadWorld (CurrentLatitude, CurrentLongitude);
				LoadTerrains (CurrentLatitude, CurrentLongitude);
			}
			// newPoint is the aircraft's coordinates in the new frame. The camera moves by the
			// same difference, so its offset is kept, and the aircraft's height is left unchanged.
			Vector3 newPoint = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3 (newPoint.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, newPoint.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (newPoint.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, newPoint.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     

		} else 
		{
			Loading = true;
			pxstarty += 16;
			up ();
		}

	}

	/// <summary>
	/// Moves the grid one part north. The southern row is recycled as the new northern row and
	/// reloaded; then the aircraft, camera, waypoints and air objects move one part south, so the
	/// part they were over becomes the middle one. Callers set Loading first, and setNeighbors
	/// clears it 3 seconds later.
	/// </summary>
	private void up()
    {
        
		pxoffsety++;
        Debug.Log("UP");
        // Positions and array slots are rotated separately. North takes middle's position, middle
        // takes south's, and south takes the saved northern position; then the array is relabelled
        // to match.
        Vector3 edgePosition0 = this.terrainPart[0, 0].transform.position;
        Vector3 edgePosition1 = this.terrainPart[1, 0].transform.position;
        Vector3 edgePosition2 = this.terrainPart[2, 0].transform.position;
        TerrainPart recycled0 = this.terrainPart[0, 2];
        TerrainPart recycled1 = this.terrainPart[1, 2];
        TerrainPart recycled2 = this.terrainPart[2, 2];
        this.terrainPart[0, 0].transform.position = this.terrainPart[0, 1].transform.position;
        this.terrainPart[1, 0].transform.position = this.terrainPart[1, 1].transform.position;
        this.terrainPart[2, 0].transform.position = this.terrainPart[2, 1].transform.position;
        this.terrainPart[0, 1].transform.position = this.terrainPart[0, 2].transform.position;
        this.terrainPart[1, 1].transform.position = this.terrainPart[1, 2].transform.position;
        this.terrainPart[2, 1].transform.position = this.terrainPart[2, 2].transform.position;
        this.terrainPart[0, 2].transform.position = edgePosition0;
        this.terrainPart[1, 2].transform.position = edgePosition1;
        this.terrainPart[2, 2].transform.position = edgePosition2;
        this.terrainPart[0, 2] = this.terrainPart[0, 1];
        this.terrainPart[1, 2] = this.terrainPart[1, 1];
        this.terrainPart[2, 2] = this.terrainPart[2, 1];
        this.terrainPart[0, 1] = this.terrainPart[0, 0];
        this.terrainPart[1, 1] = this.terrainPart[1, 0];
        this.terrainPart[2, 1] = this.terrainPart[2, 0];
        this.terrainPart[0, 0] = recycled0;
        this.terrainPart[1, 0] = recycled1;
        this.terrainPart[2, 0] = recycled2;
        this.terrainPart[0, 0].LoadTerrain(0, 2, 0f);
        this.terrainPart[1, 0].LoadTerrain(1, 2, 1f);
        this.terrainPart[2, 0].LoadTerrain(2, 2, 2f);
        // Only an aircraft without a parent is moved here.
        if (Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (
                Level.ActiveLevel.ActiveAircraft.transform.position.x, 
                Level.ActiveLevel.ActiveAircraft.transform.position.y,
				Level.ActiveLevel.ActiveAircraft.transform.position.z - this.latitudeHeight);
		}
        Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z - this.latitudeHeight);
        foreach (Transform waypoint in this.Waypoints)
        {
            waypoint.position = new Vector3(waypoint.position.x, waypoint.position.y, waypoint.position.z - this.latitudeHeight);
        }
		foreach (Transform air in this.Airs)
		{
			air.position = new Vector3(air.position.x, air.position.y, air.position.z - this.latitudeHeight);
		}

		// Ocean
		OceanMap.SetPixels(0, 0, 48, 32, OceanMap.GetPixels(0, 16, 48, 32));
		// The block copy moved rows 16–47 down to 0–31. The new top block is refilled when
		// setNeighbors runs.
		OceanMap.Apply();

        base.StartCoroutine(this.setNeighbors(3f));
    }

	/// <summary>
	/// Mirrors upPolar for southward exits: the 16° test is the same, and the pole moves one part
	/// north.
	/// </summary>
	private void downPolar()
	{

		if (Mathf.Abs (MapCenterLatitude - CurrentLatitude) > 16f) {
			Debug.Log (PoleHeading);
			Debug.Log (Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			float ang = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
            Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x, -ang, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
            Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x - Level.ActiveLevel.ActiveAircraft.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z - Level.ActiveLevel.ActiveAircraft.transform.position.z);
			Level.ActiveLevel.CameraGroup.transform.RotateAround (Vector3.zero, Vector3.up, -ang);
			LoadWorld (CurrentLatitude, CurrentLongitude);
			LoadTerrains (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.ActiveAircraft.transform.position = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y);
			Level.ActiveLevel.CameraGroup.transform.position += new Vector3 (Level.ActiveLevel.ActiveAircraft.transform.position.x, 0f, Level.ActiveLevel.ActiveAircraft.transform.position.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     
		} 
		else
		{
			Loading = true;
			poloPosition = new Vector3 (poloPosition.x, poloPosition.y, poloPosition.z + latitudeHeight);
			down ();
		}
	}

	/// <summary>
	/// Mirrors upMercator: below 20 the window is reloaded, or polar mode begins at quadro_y 0.
	/// Otherwise the strip moves 16 pixels south.
	/// </summary>
	private void downMercator()
	{
		if (pxstarty < 20) {
			if (quadro_y == 0) {
				Debug.Log ("POLAR");
				LoadPolar ();
				LoadTerrains (CurrentLatitude, CurrentLongitude);

			}
			else
			{
				Debug.Log ("RELOAD");
				LoadWorld (this.CurrentLatitude, this.CurrentLongitude);
				LoadTerrains (this.CurrentLatitude, this.CurrentLongitude);

			}
			Vector3 newPoint = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3 (newPoint.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, newPoint.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (newPoint.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, newPoint.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     

		} else 
		{
			Loading = true;
			pxstarty -= 16;
			down ();
		}

	}

	/// <summary>
	/// Mirrors up(): the northern row is recycled as the new southern row, loaded with row index 0,
	/// and the followers move one part north.
	/// </summary>
	private void down()
    {
		pxoffsety--;
        Debug.Log("DOWN");
        Vector3 edgePosition0 = this.terrainPart[0, 2].transform.position;
        Vector3 edgePosition1 = this.terrainPart[1, 2].transform.position;
        Vector3 edgePosition2 = this.terrainPart[2, 2].transform.position;
        TerrainPart recycled0 = this.terrainPart[0, 0];
        TerrainPart recycled1 = this.terrainPart[1, 0];
        TerrainPart recycled2 = this.terrainPart[2, 0];
        this.terrainPart[0, 2].transform.position = this.terrainPart[0, 1].transform.position;
        this.terrainPart[1, 2].transform.position = this.terrainPart[1, 1].transform.position;
        this.terrainPart[2, 2].transform.position = this.terrainPart[2, 1].transform.position;
        this.terrainPart[0, 1].transform.position = this.terrainPart[0, 0].transform.position;
        this.terrainPart[1, 1].transform.position = this.terrainPart[1, 0].transform.position;
        this.terrainPart[2, 1].transform.position = this.terrainPart[2, 0].transform.position;
        this.terrainPart[0, 0].transform.position = edgePosition0;
        this.terrainPart[1, 0].transform.position = edgePosition1;
        this.terrainPart[2, 0].transform.position = edgePosition2;
        this.terrainPart[0, 0] = this.terrainPart[0, 1];
        this.terrainPart[1, 0] = this.terrainPart[1, 1];
        this.terrainPart[2, 0] = this.terrainPart[2, 1];
        this.terrainPart[0, 1] = this.terrainPart[0, 2];
        this.terrainPart[1, 1] = this.terrainPart[1, 2];
        this.terrainPart[2, 1] = this.terrainPart[2, 2];
        this.terrainPart[0, 2] = recycled0;
        this.terrainPart[1, 2] = recycled1;
        this.terrainPart[2, 2] = recycled2;
        this.terrainPart[0, 2].LoadTerrain(0, 0, 0f);
        this.terrainPart[1, 2].LoadTerrain(1, 0, 1f);
        this.terrainPart[2, 2].LoadTerrain(2, 0, 2f);
		if (Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (
				Level.ActiveLevel.ActiveAircraft.transform.position.x, 
				Level.ActiveLevel.ActiveAircraft.transform.position.y,
				Level.ActiveLevel.ActiveAircraft.transform.position.z + this.latitudeHeight);
		}
        Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z + this.latitudeHeight);
        foreach (Transform waypoint in this.Waypoints)
        {
            waypoint.position = new Vector3(waypoint.position.x, waypoint.position.y, waypoint.position.z + this.latitudeHeight);
        }
		foreach (Transform air in this.Airs)
		{
			air.position = new Vector3(air.position.x, air.position.y, air.position.z + this.latitudeHeight);
		}

		// Ocean
		OceanMap.SetPixels(0, 16, 48, 32, OceanMap.GetPixels(0, 0, 48, 32));
		// The block copy moved rows 0–31 up to 16–47. The new bottom block waits for setNeighbors.
		OceanMap.Apply();

        base.StartCoroutine(this.setNeighbors(3f));
    }

	/// <summary>
	/// Uses a 15° limit instead of 16°; otherwise it works like upPolar, with the pole moving one
	/// part east.
	/// </summary>
	private void leftPolar()
	{

		if (Mathf.Abs (MapCenterLatitude - CurrentLatitude) > 15f) {
			Debug.Log (PoleHeading);
			Debug.Log (Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			float ang = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
            Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x, -ang, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
            Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x - Level.ActiveLevel.ActiveAircraft.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z - Level.ActiveLevel.ActiveAircraft.transform.position.z);
			Level.ActiveLevel.CameraGroup.transform.RotateAround (Vector3.zero, Vector3.up, -ang);
			LoadWorld (CurrentLatitude, CurrentLongitude);
			LoadTerrains (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.ActiveAircraft.transform.position = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y);
			Level.ActiveLevel.CameraGroup.transform.position += new Vector3 (Level.ActiveLevel.ActiveAircraft.transform.position.x, 0f, Level.ActiveLevel.ActiveAircraft.transform.position.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     
		} 
		else
		{
			Loading = true;
			poloPosition = new Vector3 (poloPosition.x + longitudeWidth, poloPosition.y, poloPosition.z);
			left ();
		}
	}

	/// <summary>
	/// Has no polar branch because longitude wraps: crossing west only reloads the window once
	/// pxstartx falls below 20.
	/// </summary>
	private void leftMercator()
	{
		if (pxstartx < 20) {
			Debug.Log ("RELOAD");
			LoadWorld (this.CurrentLatitude, this.CurrentLongitude);
			LoadTerrains (this.CurrentLatitude, this.CurrentLongitude);
			Vector3 newPoint = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3 (newPoint.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, newPoint.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (newPoint.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, newPoint.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     
		} else {
			Loading = true;
			pxstartx -= 16;
			left ();
		}
	}

	/// <summary>
	/// Mirrors up() on columns: the eastern column is recycled as the new western one, and the
	/// followers move one part east. The new column loads from its southern part up.
	/// </summary>
	private void left()
    {
		pxoffsetx--;
        Debug.Log("LEFT");
        Vector3 edgePosition0 = this.terrainPart[0, 0].transform.position;
        Vector3 edgePosition1 = this.terrainPart[0, 1].transform.position;
        Vector3 edgePosition2 = this.terrainPart[0, 2].transform.position;
        TerrainPart recycled0 = this.terrainPart[2, 0];
        TerrainPart recycled1 = this.terrainPart[2, 1];
        TerrainPart recycled2 = this.terrainPart[2, 2];
        this.terrainPart[0, 0].transform.position = this.terrainPart[1, 0].transform.position;
        this.terrainPart[0, 1].transform.position = this.terrainPart[1, 1].transform.position;
        this.terrainPart[0, 2].transform.position = this.terrainPart[1, 2].transform.position;
        this.terrainPart[1, 0].transform.position = this.terrainPart[2, 0].transform.position;
        this.terrainPart[1, 1].transform.position = this.terrainPart[2, 1].transform.position;
        this.terrainPart[1, 2].transform.position = this.terrainPart[2, 2].transform.position;
        this.terrainPart[2, 0].transform.position = edgePosition0;
        this.terrainPart[2, 1].transform.position = edgePosition1;
        this.terrainPart[2, 2].transform.position = edgePosition2;
        this.terrainPart[2, 0] = this.terrainPart[1, 0];
        this.terrainPart[2, 1] = this.terrainPart[1, 1];
        this.terrainPart[2, 2] = this.terrainPart[1, 2];
        this.terrainPart[1, 0] = this.terrainPart[0, 0];
        this.terrainPart[1, 1] = this.terrainPart[0, 1];
        this.terrainPart[1, 2] = this.terrainPart[0, 2];
        this.terrainPart[0, 0] = recycled0;
        this.terrainPart[0, 1] = recycled1;
        this.terrainPart[0, 2] = recycled2;
        this.terrainPart[0, 2].LoadTerrain(0, 0, 0f);
        this.terrainPart[0, 1].LoadTerrain(0, 1, 1f);
        this.terrainPart[0, 0].LoadTerrain(0, 2, 2f);
		if (Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (
				Level.ActiveLevel.ActiveAircraft.transform.position.x + this.longitudeWidth, 
				Level.ActiveLevel.ActiveAircraft.transform.position.y,
				Level.ActiveLevel.ActiveAircraft.transform.position.z);
		}
        Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x + this.longitudeWidth, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z);
        foreach (Transform waypoint in this.Waypoints)
        {
            waypoint.position = new Vector3(waypoint.position.x + this.longitudeWidth, waypoint.position.y, waypoint.position.z);
        }
		foreach (Transform air in this.Airs)
		{
			air.position = new Vector3(air.position.x + this.longitudeWidth, air.position.y, air.position.z);
		}

		// Ocean
		OceanMap.SetPixels(16, 0, 32, 48, OceanMap.GetPixels(0, 0, 32, 48));
		// The block copy moved columns 0–31 to 16–47. The new western block waits for
		// setNeighbors.
		OceanMap.Apply();

        base.StartCoroutine(this.setNeighbors(3f));
    }

	/// <summary>
	/// Works like leftPolar, with the pole moving one part west.
	/// </summary>
	private void rightPolar()
	{
		if (Mathf.Abs (MapCenterLatitude - CurrentLatitude) > 15f) {
			Debug.Log (PoleHeading);
			Debug.Log (Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			float ang = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
            Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x, -ang, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
            Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x - Level.ActiveLevel.ActiveAircraft.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z - Level.ActiveLevel.ActiveAircraft.transform.position.z);
			Level.ActiveLevel.CameraGroup.transform.RotateAround (Vector3.zero, Vector3.up, -ang);
			LoadWorld (CurrentLatitude, CurrentLongitude);
			LoadTerrains (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.ActiveAircraft.transform.position = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude,Level.ActiveLevel.ActiveAircraft.transform.position.y);
			Level.ActiveLevel.CameraGroup.transform.position += new Vector3 (Level.ActiveLevel.ActiveAircraft.transform.position.x, 0f, Level.ActiveLevel.ActiveAircraft.transform.position.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     
		} 
		else
		{
			Loading = true;
			poloPosition = new Vector3 (poloPosition.x - longitudeWidth, poloPosition.y, poloPosition.z);
			right ();
		}
	}

	/// <summary>
	/// Reloads the window once pxstartx exceeds 440; otherwise it steps the strip 16 pixels east
	/// and calls right().
	/// </summary>
	private void rightMercator()
	{
		if (pxstartx > 440) {
			Debug.Log ("RELOAD");
			LoadWorld (this.CurrentLatitude, this.CurrentLongitude);
			LoadTerrains (this.CurrentLatitude, this.CurrentLongitude);
			Vector3 newPoint = WorldPositionFromCoords (CurrentLatitude, CurrentLongitude);
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3 (newPoint.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x, Level.ActiveLevel.CameraGroup.transform.position.y, newPoint.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (newPoint.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, newPoint.z);
			if (Level.ActiveLevel.MapMode) {
				ViewMaster.ActiveViewManager.SendMessage ("Start");
				MapManager.ActiveMapManager.MapMove.Map1.GetComponentInChildren<MapLines>().SendMessage("Start");

			}     
		} else {
			Loading = true;
			pxstartx += 16;
			right ();
		}
	}

	/// <summary>
	/// Mirrors left(): the western column is recycled as the new eastern one, and the followers
	/// move one part west.
	/// </summary>
	private void right()
    {
		pxoffsetx++;
        Debug.Log("RIGHT");
        Vector3 edgePosition0 = this.terrainPart[2, 0].transform.position;
        Vector3 edgePosition1 = this.terrainPart[2, 1].transform.position;
        Vector3 edgePosition2 = this.terrainPart[2, 2].transform.position;
        TerrainPart recycled0 = this.terrainPart[0, 0];
        TerrainPart recycled1 = this.terrainPart[0, 1];
        TerrainPart recycled2 = this.terrainPart[0, 2];
        this.terrainPart[2, 0].transform.position = this.terrainPart[1, 0].transform.position;
        this.terrainPart[2, 1].transform.position = this.terrainPart[1, 1].transform.position;
        this.terrainPart[2, 2].transform.position = this.terrainPart[1, 2].transform.position;
        this.terrainPart[1, 0].transform.position = this.terrainPart[0, 0].transform.position;
        this.terrainPart[1, 1].transform.position = this.terrainPart[0, 1].transform.position;
        this.terrainPart[1, 2].transform.position = this.terrainPart[0, 2].transform.position;
        this.terrainPart[0, 0].transform.position = edgePosition0;
        this.terrainPart[0, 1].transform.position = edgePosition1;
        this.terrainPart[0, 2].transform.position = edgePosition2;
        this.terrainPart[0, 0] = this.terrainPart[1, 0];
        this.terrainPart[0, 1] = this.terrainPart[1, 1];
        this.terrainPart[0, 2] = this.terrainPart[1, 2];
        this.terrainPart[1, 0] = this.terrainPart[2, 0];
        this.terrainPart[1, 1] = this.terrainPart[2, 1];
        this.terrainPart[1, 2] = this.terrainPart[2, 2];
        this.terrainPart[2, 0] = recycled0;
        this.terrainPart[2, 1] = recycled1;
        this.terrainPart[2, 2] = recycled2;
        this.terrainPart[2, 2].LoadTerrain(2, 0, 0f);
        this.terrainPart[2, 1].LoadTerrain(2, 1, 1f);
        this.terrainPart[2, 0].LoadTerrain(2, 2, 2f);
		if (Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			Level.ActiveLevel.ActiveAircraft.transform.position = new Vector3 (
				Level.ActiveLevel.ActiveAircraft.transform.position.x - this.longitudeWidth, 
				Level.ActiveLevel.ActiveAircraft.transform.position.y,
				Level.ActiveLevel.ActiveAircraft.transform.position.z);
		}
        Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x - this.longitudeWidth, Level.ActiveLevel.CameraGroup.transform.position.y, Level.ActiveLevel.CameraGroup.transform.position.z);
        foreach (Transform waypoint in this.Waypoints)
        {
            waypoint.position = new Vector3(waypoint.position.x - this.longitudeWidth, waypoint.position.y, waypoint.position.z);
        }
		foreach (Transform air in this.Airs)
		{
			air.position = new Vector3(air.position.x - this.longitudeWidth, air.position.y, air.position.z);
		}

		// Ocean
		OceanMap.SetPixels(0, 0, 32, 48, OceanMap.GetPixels(16, 0, 32, 48));
		// The block copy moved columns 16–47 to 0–31. The new eastern block waits for
		// setNeighbors.
		OceanMap.Apply();

        base.StartCoroutine(this.setNeighbors(3f));
    }

    private void Update()
    {
    }

    /// <summary>
    /// On each physics step, recomputes the aircraft's coordinates and starts at most one grid
    /// shift.
    /// </summary>
    protected void FixedUpdate()
    {
        if (!Polar)
        {
			// The middle part's x range −w/2..w/2 maps to pixels 16..32 past pxstartx. With
			// quadroStartx 7936, pxstartx 240 and the aircraft at x = 0, pixel 8200 gives a
			// longitude of about 0.176°.
			CurrentLongitude = CalculateLongitudeFromPixel ((float)quadroStartx + (float)pxstartx + 16f + (Level.ActiveLevel.ActiveAircraft.transform.position.x + longitudeWidth / 2) / (longitudeWidth / 16));
			CurrentLatitude = CalculateLatitudeFromPixel ((float)quadroStarty + (float)pxstarty + 16f + (Level.ActiveLevel.ActiveAircraft.transform.position.z + latitudeHeight / 2) / (latitudeHeight / 16));
            // The 500-unit margin past the middle part's edge keeps a small back-and-forth from
            // shifting twice. Checks run north, south, east, then west, and only the first one
            // that fires runs.
            if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.z > latitudeHeight / 2 + 500) 
			{ 
				upMercator(); 
				return; 
			} 
			if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.z < -latitudeHeight / 2 - 500) 
			{ 
				downMercator(); 
				return; 
			}
			if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.x > longitudeWidth / 2 + 500) 
			{ 
				rightMercator(); 
				return; 
			}
            if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.x < -longitudeWidth / 2 - 500) 
			{ 
				leftMercator (); 
			}
        }
        else
        {
            // Latitude falls off from the pole at 111656 units per degree, and the bearing to the
            // pole gives the longitude. A point 1116560 units from the north pole reads 80°.
            Vector3 toPole = poloPosition - Level.ActiveLevel.ActiveAircraft.transform.position;
			if (MapCenterLatitude > 0) {
				CurrentLatitude = MapCenterLatitude - Vector3.Distance (Level.ActiveLevel.ActiveAircraft.transform.position, poloPosition) / 111656;
				PoleHeading = Mathf.Atan2 (toPole.x, toPole.z) * Mathf.Rad2Deg;
			} else {
				CurrentLatitude = (MapCenterLatitude + Vector3.Distance (Level.ActiveLevel.ActiveAircraft.transform.position, poloPosition) / 111656);
				// Adding 180 in the south means a pole straight south (atan2 180°) gives 360,
				// which leaves the start longitude unchanged.
				PoleHeading = 180 + Mathf.Atan2 (toPole.x, toPole.z) * Mathf.Rad2Deg;
			}
			// Repeat returns a value in 0..360, and values above 180 fold to negative: start 10
			// and heading 30 give 340, then −20.
			CurrentLongitude = Mathf.Repeat (polarStartLongitude - PoleHeading, 360f);
            if (CurrentLongitude > 180f)
            {
                CurrentLongitude -= 360f;
            }
            else if (CurrentLongitude < -180f)
            {
                CurrentLongitude += 360f;
            }
            // Polar mode has no margin; reaching the edge itself triggers the shift.
            if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.z > latitudeHeight / 2) { upPolar (); return; }
            if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.z < -latitudeHeight / 2) { downPolar(); return; }
            if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.x > longitudeWidth / 2) { rightPolar(); return; }
            if (!Loading && Level.ActiveLevel.ActiveAircraft.transform.position.x < -longitudeWidth / 2) { leftPolar (); }
        }
    }

    /// <summary>
    /// Maps world x and z to the part underneath, using the bounds of the layout. With width 39103,
    /// x = 30000 and z = 0 give column 2, row 1. Points beyond the grid return the nearest edge
    /// part.
    /// </summary>
    public TerrainPart GetTerrainPartOver(float worldPositionX, float worldPositionZ)
    {
        int column = 0;
        int row = 0;
        if (worldPositionX < -longitudeWidth / 2)
        {
            column = 0;
        }
        else if (worldPositionX < longitudeWidth / 2)
        {
            column = 1;
        }
        else
        {
            column = 2;
        }
        if (worldPositionZ < -latitudeHeight / 2)
        {
            row = 2;
        }
        else if (worldPositionZ < latitudeHeight / 2)
        {
            row = 1;
        }
        else
        {
            row = 0;
        }
        return terrainPart[column, row];
    }

    /// <summary>
    /// Records the element and creates its prefab from Elements/&lt;ResourceName&gt; under Airs,
    /// unless an object named with its Id already exists. The Elements list gets the entry in both
    /// cases.
    /// </summary>
    public void AddAirElement(World_element element)
    {
		Elements.Add (element);
		Vector3 position = WorldPositionFromCoords (element.Latitude, element.Longitude);
		if (!InstantiatedElements.Exists ((GameObject a) => a.name == element.Id)) {
			GameObject airObject = (GameObject)Instantiate (Resources.Load (string.Format ("Elements/{0}", element.ResourceName)), new Vector3 (position.x, 10000f, position.z), Quaternion.identity);
			airObject.transform.parent = Airs.transform;
			// Height is the terrain height under the object less 1000, floored at 0, plus the
			// prefab's DestroyableTarget.VerticalOffset. The prefab needs DestroyableTarget and a
			// child TargetTag.
			airObject.transform.position = new Vector3 (position.x, Mathf.Max (0, (GetTerrainPartOver (position.x, position.z)).PartTerrain.SampleHeight (new Vector3 (position.x, 0f, position.z)) - 1000f) + airObject.GetComponent<DestroyableTarget> ().VerticalOffset, position.z);
			// The object is named with its Id; SetWaypoint, the map-pin methods and RemoveElement
			// all match on that name.
			airObject.name = element.Id;
			airObject.GetComponentInChildren<TargetTag> ().Name = element.Id;
            airObject.GetComponentInChildren<TargetTag>().IsWaypoint = element.IsWaypoint;
            Level.ActiveLevel.TargetTags.Add (airObject.GetComponentInChildren<TargetTag> ());
			InstantiatedElements.Add (airObject);
        }
    }

	/// <summary>
	/// Creates or re-enables the waypoint object named Id. When an element object with the same Id
	/// exists, a newly created waypoint keeps its TargetTag disabled and out of TargetTags, so the
	/// element's own tag serves instead.
	/// </summary>
	public void SetWaypoint(string Id, float Latitude, float Longitude)
	{
		Transform t = Master.FindInChildrens (Waypoints, Id);
		if (t == null) 
		{
			bool enabled = true;
			GameObject element = InstantiatedElements.FirstOrDefault(a => a.name == Id);
			if (element != null)
				enabled = false;
			
			// Placed at height 0 through WorldPositionFromCoords in the current frame.
			GameObject instance = (GameObject)Instantiate (Resources.Load ("Elements/waypoint"), WorldPositionFromCoords (Latitude, Longitude), Quaternion.identity);
			instance.transform.parent = Waypoints;
			instance.name = Id;
			instance.GetComponent<TargetTag> ().Name = Id;
			instance.GetComponent<TargetTag> ().enabled = enabled;
			if (enabled)
				Level.ActiveLevel.TargetTags.Add (instance.GetComponent<TargetTag> ());
		}
		else 
		{
			GameObject element = InstantiatedElements.FirstOrDefault(a => a.name == Id);
			// An existing waypoint is re-enabled and registered only when no element object shares
			// its Id.
			if (element == null)
			{
				t.GetComponent<TargetTag> ().enabled = true;
				Level.ActiveLevel.TargetTags.Add (t.GetComponent<TargetTag> ());
			}
		}
	}

	/// <summary>
	/// Finds the pin's source by Id: "CAR" means the active carrier, then element objects, then
	/// waypoints. It writes the source's current coordinates into the pin using the formulas from
	/// FixedUpdate; an unknown Id leaves the pin unchanged with distance 0.
	/// </summary>
	public MapPin UpdateMapPinPosition(MapPin pin, out float distance)
	{
		distance = 0f;

		string srcId = pin.Id;

		// Is an element
		GameObject src = null;
		if (srcId == "CAR")
			src = Level.ActiveLevel.ActiveCarrier;
		else
			src = InstantiatedElements.FirstOrDefault(a => a.name == srcId);

		// Is a waypoint
		if (src == null) 
		{
			Transform t = Master.FindInChildrens (Waypoints, srcId);
			if (t != null)
				src = t.gameObject;
		}

		if (src != null) 
		{
			if (!Polar) 
			{
				pin.Longitude = CalculateLongitudeFromPixel ((float)quadroStartx + (float)pxstartx + 16f + (src.transform.position.x + longitudeWidth / 2) / (longitudeWidth / 16));
				pin.Latitude = CalculateLatitudeFromPixel ((float)quadroStarty + (float)pxstarty + 16f + (src.transform.position.z + latitudeHeight / 2) / (latitudeHeight / 16));
			} 
			else 
			{
				float heading = 0f;
				Vector3 toPole = poloPosition - src.transform.position;
				if (MapCenterLatitude > 0) {
					pin.Latitude = MapCenterLatitude - Vector3.Distance (src.transform.position, poloPosition) / 111656;
					heading = Mathf.Atan2 (toPole.x, toPole.z) * Mathf.Rad2Deg;
				} else {
					pin.Latitude = (MapCenterLatitude + Vector3.Distance (src.transform.position, poloPosition) / 111656);
					heading = 180 + Mathf.Atan2 (toPole.x, toPole.z) * Mathf.Rad2Deg;
				}
				pin.Longitude = Mathf.Repeat (polarStartLongitude - heading, 360f);
				if (pin.Longitude > 180f)
				{
					pin.Longitude -= 360f;
				}
				else if (pin.Longitude < -180f)
				{
					pin.Longitude += 360f;
				}
			}
			// Divides the straight-line world distance by 1852, so 3704 units give 2.
			distance = Vector3.Distance (Level.ActiveLevel.ActiveAircraft.transform.position, src.transform.position) / 1852;
		}

		return pin;
	}

	/// <summary>
	/// Unlike UpdateMapPinPosition it has no "CAR" case. A pin with no matching object falls back
	/// to MngMain.Distance between the current coordinates and the pin's stored ones, divided by
	/// 1.852.
	/// </summary>
	public MapPin UpdateMapPinDistance(MapPin pin, out float distance)
	{
		distance = 0f;
		string srcId = pin.Id;

		// Is an element
		GameObject src = InstantiatedElements.FirstOrDefault(a => a.name == srcId);

		// Is a waypoint
		if (src == null) 
		{
			Transform t = Master.FindInChildrens (Waypoints, srcId);
			if (t != null)
				src = t.gameObject;
		}

		if (src != null)
		{
			distance = Vector3.Distance (Level.ActiveLevel.ActiveAircraft.transform.position, src.transform.position) / 1852;
		}
		else
			distance = MngMain.Distance (CurrentLatitude, CurrentLongitude, pin.Latitude, pin.Longitude) / 1.852f;

		return pin;
	}

	/// <summary>
	/// Removes the object from the lookup list, every Elements entry with its name, and the
	/// waypoint of that name. The element object itself is not destroyed here.
	/// </summary>
	public void RemoveElement(GameObject element)
    {
		InstantiatedElements.Remove (element);
		Elements.RemoveAll ((World_element a) => a.Id == element.name);
		Transform t = Master.FindInChildrens (Waypoints, element.name);
		if (t != null) 
			Destroy (t.gameObject);
    }

	/// <summary>
	/// In Mercator mode the origin is the centre of the middle part, 24 pixels past pxstart on each
	/// axis. Offsets are degrees times 111120, with x also scaled by cos of that centre latitude,
	/// so at the equator 0.5° east gives x = 55560.
	/// </summary>
	public Vector3 WorldPositionFromCoords(float Latitude, float Longitude)
	{
		if (!Polar)
		{
			float lon = CalculateLongitudeFromPixel ((float)quadroStartx + (float)pxstartx + 24);
			float lat = CalculateLatitudeFromPixel ((float)quadroStarty + (float)pxstarty + 24);
			float x = (Longitude - lon) * (Mathf.Cos (Mathf.Abs (lat * Mathf.Deg2Rad))* 111120);
			float z = (Latitude - lat)*111120;
			float y = 0;
			return new Vector3 (x, y, z);
		}
		else
		{
			// In polar mode positions are placed from the pole's world position, along the heading
			// to the pole that FixedUpdate turns into this longitude.
			float heading = polarStartLongitude - Longitude;
			// At the north pole, latitude 80 with heading 0 gives x = 0 and z = −1116560 from the
			// pole. From there FixedUpdate reads bearing 0 and latitude 80 again.
			float x = (MapCenterLatitude - Latitude) * 111656f * Mathf.Sin(-heading*Mathf.Deg2Rad);
			float z = -(MapCenterLatitude - Latitude) * 111656f * Mathf.Cos(-heading*Mathf.Deg2Rad);
			float y = 0;
			return poloPosition + new Vector3(x, y, z);
		}
	}

	/// <summary>
	/// Same placement, with y replaced by Altitude.
	/// </summary>
	public Vector3 WorldPositionFromCoords(float Latitude, float Longitude, float Altitude)
	{
		Vector3 position=WorldPositionFromCoords(Latitude,Longitude);
		return new Vector3(position.x,Altitude,position.z);
	}

	/// <summary>
	/// True when an object named Id exists under Waypoints.
	/// </summary>
	public bool IsWaypoint(string Id)
	{
		Transform t = Master.FindInChildrens (Waypoints, Id);
		return t != null;
	}

	/// <summary>
	/// Enables or disables the waypoint's tag and returns whether it is the radar's current
	/// waypoint. Returns false when the waypoint or its tag is missing.
	/// </summary>
	public bool SetRemoteWaypoint(string Id, bool Enabled)
	{
		Transform t = Master.FindInChildrens (Waypoints, Id);
		if (t != null && t.GetComponent<TargetTag> () != null) 
		{
			t.GetComponent<TargetTag> ().enabled = Enabled;
			return (Level.ActiveLevel.RadarCurrentWaypoint == t.GetComponent<TargetTag>());
		}
		return false;
	}

	/// <summary>
	/// Each call lowers the collider's centre by another 6, so repeated calls add up.
	/// </summary>
	public void LowerOcean()
	{
		Ocean.GetComponent<BoxCollider> ().center += Vector3.down * 6;
	}
}
