/*
 * Builds one square terrain tile from world, city and noise maps, decorates it, and places the
 * airports and mission elements whose coordinates fall inside it. A load runs LoadTerrainStep1
 * (heights, texture set, seam copying), then LoadTerrainStep1b (pushes heights and enables the
 * terrain), then LoadTerrainStep2 (texture weights), then LoadTerrainStep3 (ocean map), then
 * RefreshTerrainElements (spawning). The steps must run in that order because later steps read
 * PartData and PartTerrain, which LoadTerrainStep1b sets. Tiles share the static splat set and
 * read each other's Data through the navigator's terrainPart grid. InitTerrain must run first
 * because LoadTerrainStep3 writes into the OceanMap it creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerrainPart : MonoBehaviour {
	/// <summary>
	/// Terrain object whose TerrainData receives the heights, splats and alphamaps of every load.
	/// </summary>
	public GameObject PartGOSD;
	public Transform CloudsTransform;
	/// <summary>
	/// Parent of the ground objects spawned for this tile; LoadTerrainStep1 destroys all its
	/// children before each reload.
	/// </summary>
	public Transform Elements;

	[HideInInspector] public Terrain PartTerrain;
	[HideInInspector] public TerrainData PartData;
	/// <summary>
	/// 16x16 map rebuilt by LoadTerrainStep3, with one pixel per 4x4 block of alphamap samples.
	/// </summary>
	[HideInInspector] public Texture2D OceanMap;

	/// <summary>
	/// Normalized heights indexed [row, column], the layout TerrainData.SetHeights expects. Rows
	/// run along the part's z axis and columns along x. Neighbouring tiles copy edges out of this
	/// array.
	/// </summary>
	[HideInInspector] public float[,] Data = new float[65, 65];
	[HideInInspector] public Vector3 NextPosition = Vector3.zero;
	/// <summary>
	/// Set by LoadTerrainStep1b and cleared by InitTerrain and at the start of the coroutine load.
	/// Neighbours copy seams from this tile only while it is true.
	/// </summary>
	[HideInInspector] public bool ValidData;

	/// <summary>
	/// Name of the set that splats was last built for. Starting empty forces a build on the first
	/// load, unless the first set name is also empty.
	/// </summary>
	protected static string currentTerrainTexture = string.Empty;
	private static SplatPrototype[] splats;

	protected RNavigator navigator;
	protected GameObject PartGOHD;
	protected Terrain PartTerrainSD;
	protected TerrainData PartDataSD;
	public TerrainCreator m_TerrainCreator;
		
	public float CalculatePixelFromLatitude(float lat) {
		// Mercator projection: (1 + sin φ) / cos φ equals tan(45° + φ/2). The scale 2607.5945 is
		// 16384 / 2π, so a radian covers as many pixels north–south as it does east–west. Latitude
		// 0 gives 5376, and latitude 45 gives about 5376 + 2607.59 × 0.8814 ≈ 7674, so y grows
		// northward.
		return 5376.0f + 2607.5945f * Mathf.Log((1f + Mathf.Sin(lat * Mathf.Deg2Rad)) / Mathf.Cos(lat * Mathf.Deg2Rad));
	}
		
	public float CalculateLatitudeFromPixel(float y) {
		// Exact inverse of CalculatePixelFromLatitude: asin(tanh(t)) undoes ln((1 + sin φ) / cos
		// φ). Pixel 5376 gives 0 degrees.
		return Mathf.Asin((float)System.Math.Tanh((y - 5376.0) / 2607.594515054685)) * 180.0f / Mathf.PI;
	}
		
	public float CalculatePixelFromLongitude(float lon) {
		// Linear mapping over a 16384-pixel-wide world: -180 gives 0, 0 gives 8192 and 180 gives
		// 16384.
		return (180f + lon) / 360f * 16384f;
	}
		
	public float CalculateLongitudeFromPixel(float x) {
		return -180f + x / 16384f * 360f;
	}
		
	/// <summary>
	/// InitTerrain also calls this, so every call re-reads the active navigator and resets the
	/// terrain size to the navigator's current part width and depth.
	/// </summary>
	void Awake() {
		navigator = RNavigator.ActiveNavigator;
		PartTerrainSD = PartGOSD.GetComponent<Terrain>();
		PartDataSD = PartTerrainSD.terrainData;
		PartDataSD.size = new Vector3(navigator.longitudeWidth, 9809.596f, navigator.latitudeHeight);
		PartTerrainSD.basemapDistance = 12000f;
	}
		
	/// <summary>
	/// Two layers: index 0 stays unweighted, and LoadTerrainStep2 puts all polar weight on index 1.
	/// </summary>
	void InitTexturesPolar() {
		splats = new SplatPrototype[2];
		splats[0] = new SplatPrototype();
		splats[0].texture = (Texture2D)Resources.Load("Textures/artic_forest");
		splats[0].tileSize = new Vector2(2500, 2500);
		splats[1] = new SplatPrototype();
		splats[1].texture = (Texture2D)Resources.Load("Textures/peak");
		splats[1].tileSize = new Vector2(2500, 2500);
	}
	
	/// <summary>
	/// Slot order matters to LoadTerrainStep2. Index 0 holds the low-band texture, 1 the mid-band
	/// texture, 2 peak, and 3 the city overlay. Any name not matched below, including null or
	/// empty, falls through to the default set.
	/// </summary>
	void InitTextures(string textureOver) {
		Debug.Log("INIT" + textureOver);
		splats = new SplatPrototype[4];
		if(textureOver == "desert") {
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/desert");
			splats[0].tileSize = new Vector2(2500, 2500);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/desert_forest");
			splats[1].tileSize = new Vector2(2500, 2500);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(2500, 2500);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/desert_city");
			splats[3].tileSize = new Vector2(2500, 2500);
		} else if(textureOver == "oriental") {
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/oriental");
			splats[0].tileSize = new Vector2(2500, 2500);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[1].tileSize = new Vector2(2500, 2500);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(2500, 2500);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/oriental_city");
			splats[3].tileSize = new Vector2(2500, 2500);
		} else if(textureOver == "artic") {
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/artic_forest");
			splats[0].tileSize = new Vector2(2500, 2500);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/artic_forest");
			splats[1].tileSize = new Vector2(2500, 2500);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(2500, 2500);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/artic_city");
			splats[3].tileSize = new Vector2(2500, 2500);
		} else if(textureOver == "forest") {
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[0].tileSize = new Vector2(2500, 2500);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[1].tileSize = new Vector2(2500, 2500);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(2500, 2500);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/forest_city");
			splats[3].tileSize = new Vector2(2500, 2500);
		} else {
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/europe");
			splats[0].tileSize = new Vector2(2500, 2500);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[1].tileSize = new Vector2(2500, 2500);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(2500, 2500);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/europe_city");
			splats[3].tileSize = new Vector2(2500, 2500);
		}
	}
		
	public void InitTerrain() {
		// Texture2D assets are not released by garbage collection, so the previous map is
		// destroyed before it is replaced.
		if(OceanMap != null) {
			Destroy(OceanMap);
		}
		// The 16x16 size must match the 256 colours LoadTerrainStep3 passes to SetPixels.
		OceanMap = new Texture2D(16, 16, TextureFormat.RGB24, false);
		OceanMap.wrapMode = TextureWrapMode.Clamp;
		Awake();
		// Cleared so neighbours stop copying seams from heights belonging to the previous
		// position.
		ValidData = false;
		foreach(Transform child in CloudsTransform) {
			Destroy(child.gameObject);
		}
		foreach (CloudsSetting setting in WeatherSet.ActiveWeatherSet.CloudsSettings)
		{
			// Each cloud setting spawns only when the current quality level is at least its
			// threshold.
			if (QualitySettings.GetQualityLevel() >= setting.ActiveFromQualityLevel)
			{
				// The integer Random.Range excludes its maximum, and the loop below runs quantity
				// + 1 times. So for Min < Max, a setting spawns between Min + 1 and Max clouds,
				// and Min + 1 when Min equals Max.
				int quantity = UnityEngine.Random.Range(setting.CloudsQuantityMin, setting.CloudsQuantityMax);
				for (int i = 0; i <= quantity; i++)
				{
					// Clouds are scattered uniformly over the tile's area at a fixed height of
					// 3200 above CloudsTransform.
					float x = UnityEngine.Random.Range(0f, 1f) * navigator.longitudeWidth;
					float z = UnityEngine.Random.Range(0f, 1f) * navigator.latitudeHeight;
					GameObject clouds = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/Cloud"),
						CloudsTransform.position + new Vector3(x, 3200f, z), Quaternion.identity);
					clouds.GetComponent<ParticleRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsMaterial;
					clouds.transform.parent = CloudsTransform;
				}
			}
		}
	}
		
	public void LoadTerrain(int offsetx, int offsety, float delay) {
		StartCoroutine(loadTerrain(offsetx, offsety, delay));
	}
		
	/// <summary>
	/// Disabling the terrain and clearing ValidData before the delay keeps neighbours from copying
	/// this tile's old seams while it waits. Each 0.1 s wait puts one step per frame batch instead
	/// of doing the whole load in one frame.
	/// </summary>
	IEnumerator loadTerrain(int offsetx, int offsety, float delay) {
		TerrainData terraindata = null;
		ValidData = false;
		PartGOSD.SetActive(false);
		if(PartGOHD != null) {
			Destroy(PartGOHD);
		}
		yield return new WaitForSeconds(delay);
		terraindata = LoadTerrainStep1(offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		LoadTerrainStep1b(terraindata, offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		LoadTerrainStep2(offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		LoadTerrainStep3(offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		RefreshTerrainElements(offsetx, offsety);
	}
		
	/// <summary>
	/// Same sequence as the coroutine, but with no waits: everything happens within the calling
	/// frame.
	/// </summary>
	public void LoadTerrain(int offsetx, int offsety) {
		TerrainData terraindata = LoadTerrainStep1(offsetx, offsety);
		LoadTerrainStep1b(terraindata, offsetx, offsety);
		LoadTerrainStep2(offsetx, offsety);
		LoadTerrainStep3(offsetx, offsety);
		RefreshTerrainElements(offsetx, offsety);
	}
	
	/// <summary>
	/// Fills Data from the 512-pixel world map. Sample i runs from 0 to 64 across 16 map pixels, so
	/// the last column of one tile falls on the same map pixel as the first column of the next.
	/// noiseData must hold 65 × 65 values, row-major with stride 65.
	/// </summary>
	public void CalculateData(float[] noiseData, float pxstartx, float pxstarty)
	{
		for (int j = 0; j < 65; j++)
		{
			for (int i = 0; i < 65; i++)
			{
				// i / 64f × 16 maps the 65 samples onto pixel offsets 0..16, and dividing by 512
				// turns map pixels into UV coordinates.
				float x = (pxstartx + i / 64f * 16f) / 512f;
				float y = (pxstarty + j / 64f * 16f) / 512f;
				Color pixelBilinear = navigator.World.GetPixelBilinear(x, y);
				Data[j, i] = pixelBilinear.r;
				// Only land (red above zero) receives noise. The noise is scaled by the land value
				// and damped by city density, so dense cities stay flat. Example: land 0.5, city
				// 0.2, noise 0.1 gives 0.5 + 0.1 × 0.5 × 0.8 = 0.54.
				if (pixelBilinear.r > 0f)
				{
					float r = navigator.Cities.GetPixelBilinear(x, y).r;
					Data[j, i] += noiseData[i + j * 65] * pixelBilinear.r * (1f - r);
				}
			}
		}
	}

	public TerrainData LoadTerrainStep1(int offsetx, int offsety) {
		TerrainData terraindata = null;
		if(!navigator.Polar) {
			Texture2D dummyTexture = new Texture2D(18, 18, TextureFormat.RGB24, false);
			CalculateData(
				navigator.Noise,
				navigator.pxstartx + (offsetx * 16),
				navigator.pxstarty + (offsety * 16));
			Destroy(dummyTexture);
		} else {
			// The noise texture must be at least 65x65. Unlike CalculateData, this branch writes
			// Data[x, y], so the noise image is stored transposed relative to its rows.
			Color[] noise = navigator.NoiseTexture.GetPixels(0, 0, 65, 65);
			for (int y = 0; y < 65; y++) {
				for (int x = 0; x < 65; x++) {
					// The base rises with latitude beyond 75 degrees and is capped at 0.2. At 76
					// degrees it is 0.1, and at 80 degrees 0.5 is cut to 0.2. Noise alpha then
					// adds up to 0.5.
					float height = Mathf.Min(0.2f, (Mathf.Abs(navigator.CurrentLatitude) - 75f) / 10f);
					Data[x, y] = height + ((noise[y * 65 + x].a) * 0.5f);
				}
			}
		}
		// The set of the 256 px quadrant that holds the middle of this part.
		string newTextureOver = navigator.GetTerrainTextureOver(navigator.pxstartx + offsetx * 16 + 8, navigator.pxstarty + offsety * 16 + 8);
		// splats is static, so the prototypes built here are shared by every part. They are
		// rebuilt only when the set differs from the one they were last built for.
		// "polar" gets two layers and every other name gets four.
		if (currentTerrainTexture != newTextureOver)
		{
			currentTerrainTexture = newTextureOver;
			if (currentTerrainTexture == "polar")
			{
				InitTexturesPolar();
			}
			else
			{
				InitTextures(currentTerrainTexture);
			}
		}
		// Offsets shift each layer by the part's world position modulo the 2500 tile size, so
		// tiling runs on across parts. Example: width 2000, pxoffsetx 0 and offsetx 2 give 4000
		// mod 2500 = 1500.
		if(currentTerrainTexture == "polar") {
			splats[0].tileOffset = new Vector2(
				Mathf.Repeat(navigator.longitudeWidth * (offsetx + navigator.pxoffsetx), 2500),
				Mathf.Repeat(navigator.latitudeHeight * (offsety + navigator.pxoffsety), 2500));
			splats[1].tileOffset = new Vector2(
				Mathf.Repeat(navigator.longitudeWidth * (offsetx + navigator.pxoffsetx), 2500),
				Mathf.Repeat(navigator.latitudeHeight * (offsety + navigator.pxoffsety), 2500));
		} else {
			splats[0].tileOffset = new Vector2(
				Mathf.Repeat(navigator.longitudeWidth * (offsetx + navigator.pxoffsetx), 2500),
				Mathf.Repeat(navigator.latitudeHeight * (offsety + navigator.pxoffsety), 2500));
			splats[1].tileOffset = new Vector2(
				Mathf.Repeat(navigator.longitudeWidth * (offsetx + navigator.pxoffsetx), 2500),
				Mathf.Repeat(navigator.latitudeHeight * (offsety + navigator.pxoffsety), 2500));
			splats[2].tileOffset = new Vector2(
				Mathf.Repeat(navigator.longitudeWidth * (offsetx + navigator.pxoffsetx), 2500),
				Mathf.Repeat(navigator.latitudeHeight * (offsety + navigator.pxoffsety), 2500));
			splats[3].tileOffset = new Vector2(
				Mathf.Repeat(navigator.longitudeWidth * (offsetx + navigator.pxoffsetx), 2500),
				Mathf.Repeat(navigator.latitudeHeight * (offsety + navigator.pxoffsety), 2500));
		}
		// Ground elements from the previous position are unregistered and destroyed here. Air
		// objects are parented elsewhere and survive.
		foreach(Transform child in Elements) {
			navigator.SetRemoteWaypoint(child.gameObject.name, true);
			navigator.InstantiatedElements.Remove(child.gameObject);
			Destroy(child.gameObject);
		}
		// Seam copying. A copy into column 64 takes the other entry's column 0, into column 0 its
		// column 64, into row 0 its row 64, and into row 64 its row 0. Each copy happens only if
		// that entry has ValidData, so a tile still loading is never copied from. Offsets outside
		// 0..2 copy nothing.
		if(offsetx == 0 && offsety == 2) {
			if(navigator.terrainPart[1,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 64] = navigator.terrainPart[1, 0].Data[i, 0];
			}
			if(navigator.terrainPart[0,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[0, i] = navigator.terrainPart[0, 1].Data[64, i];
			}
		} else if(offsetx == 1 && offsety == 2) {
			if(navigator.terrainPart[0,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 0] = navigator.terrainPart[0, 0].Data[i, 64];
			}
			if(navigator.terrainPart[1,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[0, i] = navigator.terrainPart[1, 1].Data[64, i];
			}
			if(navigator.terrainPart[2,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 64] = navigator.terrainPart[2, 0].Data[i, 0];
			}
		} else if(offsetx == 2 && offsety == 2) {
			if(navigator.terrainPart[1,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 0] = navigator.terrainPart[1, 0].Data[i, 64];
			}
			if(navigator.terrainPart[2,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[0, i] = navigator.terrainPart[2, 1].Data[64, i];
			}
		}
		// Each offset pair matches at most one branch across these three chains, so edges are
		// written once per load.
		if(offsetx == 0 && offsety == 1) {
			if(navigator.terrainPart[1,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 64] = navigator.terrainPart[1, 1].Data[i, 0];
			}
			if(navigator.terrainPart[0,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[0, i] = navigator.terrainPart[0, 2].Data[64, i];
			}
			if(navigator.terrainPart[0,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[64, i] = navigator.terrainPart[0, 0].Data[0, i];
			}
		} else if(offsetx == 1 && offsety == 1) {
			if(navigator.terrainPart[0,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 0] = navigator.terrainPart[0, 1].Data[i, 64];
			}
			if(navigator.terrainPart[1,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[0, i] = navigator.terrainPart[1, 2].Data[64, i];
			}
			if(navigator.terrainPart[2,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 64] = navigator.terrainPart[2, 1].Data[i, 0];
			}
			if(navigator.terrainPart[1,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[64, i] = navigator.terrainPart[1, 0].Data[0,i];
			}
		} else if(offsetx == 2 && offsety == 1) {
			if(navigator.terrainPart[1,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 0] = navigator.terrainPart[1, 1].Data[i, 64];
			}
			if(navigator.terrainPart[2,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[0, i] = navigator.terrainPart[2, 2].Data[64, i];
			}
			if(navigator.terrainPart[2,0].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[64, i] = navigator.terrainPart[2, 0].Data[0, i];
			}
		}
		if(offsetx == 0 && offsety == 0) {
			if(navigator.terrainPart[1,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 64] = navigator.terrainPart[1, 2].Data[i, 0];
			}
			if(navigator.terrainPart[0,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[64, i] = navigator.terrainPart[0, 1].Data[0,i];
			}
		} else if(offsetx == 1 && offsety == 0) {
			if(navigator.terrainPart[0,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 0] = navigator.terrainPart[0, 2].Data[i, 64];
			}
			if(navigator.terrainPart[2,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 64] = navigator.terrainPart[2, 2].Data[i, 0];
			}
			if(navigator.terrainPart[1,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[64, i] = navigator.terrainPart[1, 1].Data[0, i];
			}
		} else if(offsetx == 2 && offsety == 0) {
			if(navigator.terrainPart[1,2].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[i, 0] = navigator.terrainPart[1, 2].Data[i, 64];
			}
			if(navigator.terrainPart[2,1].ValidData) {
				for(int i = 0; i < 65; i++)
					Data[64, i] = navigator.terrainPart[2, 1].Data[0, i];
			}
		}
		return terraindata;
	}

	public void LoadTerrainStep1b(TerrainData terraindata, int offsetx, int offsety) {
		// Pushes the heights, stitched seams included, into the terrain. The splat array must
		// already be built by LoadTerrainStep1.
		PartDataSD.SetHeights(0, 0, Data);
		PartDataSD.splatPrototypes = splats;
		PartGOSD.SetActive(true);
		// LoadTerrainStep2, LoadTerrainStep3 and RefreshTerrainElements read PartData and
		// PartTerrain, so those steps depend on this assignment.
		PartTerrain = PartTerrainSD;
		PartData = PartDataSD;
		// From here on, neighbouring tiles may copy this tile's edges.
		ValidData = true;
	}
		
	public void LoadTerrainStep2(int offsetx, int offsety) {
		float[,,] alphaMap;
		if(!navigator.Polar) {
			// Unity alphamaps are indexed [y, x, layer]. That is why ax, the first index, is
			// converted into the y sample coordinate below, and the 0.5 centres the sample in each
			// texel.
			alphaMap = new float[PartData.alphamapWidth, PartData.alphamapHeight, 4];
			for(int ay = 0; ay < PartData.alphamapHeight; ay++) {
				for(int ax = 0; ax < PartData.alphamapWidth; ax++) {
					float y = (ax + 0.5f) / PartData.alphamapWidth;
					float x = (ay + 0.5f) / PartData.alphamapHeight;
					// Uses the same pixel-to-UV mapping as CalculateData, so city density lines up
					// with the heights.
					Color CityPixel = navigator.Cities.GetPixelBilinear(
						(navigator.pxstartx + offsetx * 16 + 16.0f * x) / 512.0f,
						(navigator.pxstarty + offsety * 16 + 16.0f * y) / 512.0f);
					float city = CityPixel.r;
					// Every height in this class has 1000 subtracted, so altitude 0 here
					// corresponds to a terrain height of 1000 units.
					float altitude = PartData.GetInterpolatedHeight(x, y) - 1000;
					// In every band the layer weights add up to 1. Example: altitude 500 with city
					// 0.3 gives layer 0 a weight of 0.7 and layer 3 a weight of 0.3.
					if(altitude < 150) {
						alphaMap[ax, ay, 0] = 0.0f;
						alphaMap[ax, ay, 1] = 0.0f;
						alphaMap[ax, ay, 2] = 1.0f;
						alphaMap[ax, ay, 3] = 0.0f;
					} else if(altitude >= 150 && altitude < 1000) {
						alphaMap[ax, ay, 0] = (1-city);
						alphaMap[ax, ay, 1] = 0.0f;
						alphaMap[ax, ay, 2] = 0.0f;
						alphaMap[ax, ay, 3] = city;
					} else if(altitude >= 1000 && altitude < 2000) {
						alphaMap[ax, ay, 0] = 0.0f;
						alphaMap[ax, ay, 1] = (1-city);
						alphaMap[ax, ay, 2] = 0.0f;
						alphaMap[ax, ay, 3] = city;
					} else if(altitude >= 2000) {
						alphaMap[ax, ay, 0] = 0.0f;
						alphaMap[ax, ay, 1] = 0.0f;
						alphaMap[ax, ay, 2] = (1-city);
						alphaMap[ax, ay, 3] = city;
					}
				}
			}
		} else {
			// The polar set has two layers, and index 1 takes the full weight everywhere.
			alphaMap = new float[PartData.alphamapWidth, PartData.alphamapHeight, 2];
			for(int ay=0; ay < PartData.alphamapHeight; ay++) {
				for(int ax=0; ax < PartData.alphamapWidth; ax++) {
					alphaMap[ax, ay, 0] = 0.0f;
					alphaMap[ax, ay, 1] = 1.0f;
				}
			}
		}
		PartData.SetAlphamaps(0, 0, alphaMap);
	}
		
	public void LoadTerrainStep3(int offsetx, int offsety) {
		Color[] OceanLayer = new Color[256];
		for(int ay = 0; ay < 16; ay++) {
			for(int ax = 0; ax < 16; ax++) {
				// Samples every fourth alphamap texel. That spans 64 texels, which is the whole
				// part when the alphamap resolution is 64.
				float y = (ax * 4.0f + 0.5f) / PartData.alphamapWidth;
				float x = (ay * 4.0f + 0.5f) / PartData.alphamapHeight;
				float altitude = PartData.GetInterpolatedHeight(x, y) - 1000;
				// Blue is 1 in every branch. Red is set only where altitude is below -400, so red
				// marks deep water.
				if(altitude < 50 && altitude >= -400) {
					// SetPixels reads row-major with x varying fastest, so ay acts as the pixel
					// column and ax as the row.
					OceanLayer[ax * 16 + ay] = new Color(0.0f, 0.0f, 1.0f);
				} else if(altitude < -400) {
					OceanLayer[ax * 16 + ay] = new Color(1.0f, 0.0f, 1.0f);
				} else {
					OceanLayer[ax * 16 + ay] = new Color(0.0f, 0.0f, 1.0f);
				}
			}
		}
		OceanMap.SetPixels(OceanLayer);
		OceanMap.Apply();
	}
		
	public void RefreshTerrainElements(int offsetx, int offsety) {
		// Polar tiles get no airports or elements.
		if(navigator.Polar) {
			return;
		}
		// Finds the tile's west and east longitudes and its south and north latitudes; latitude
		// grows with pixel y. The strict comparisons below place an item lying exactly on an edge
		// in neither tile.
		float gpsX1 = CalculateLongitudeFromPixel(navigator.quadroStartx + navigator.pxstartx + (offsetx * 16));
		float gpsX2 = CalculateLongitudeFromPixel(navigator.quadroStartx + navigator.pxstartx + (offsetx * 16) + 16);
		float gpsY1 = CalculateLatitudeFromPixel(navigator.quadroStarty + navigator.pxstarty + (offsety * 16));
		float gpsY2 = CalculateLatitudeFromPixel(navigator.quadroStarty + navigator.pxstarty + (offsety * 16) + 16);
		foreach(World_airport airport in navigator.Airports) {
			if(airport.Latitude > gpsY1 && airport.Latitude < gpsY2 &&
				airport.Longitude > gpsX1 && airport.Longitude < gpsX2) {
				// Position is interpolated linearly between the edge coordinates. Example: edges
				// at 10 and 10.35, airport at 10.07 gives 0.2 × longitudeWidth.
				float relativeX = (airport.Longitude - gpsX1) / (gpsX2 - gpsX1) * navigator.longitudeWidth;
				float relativeY = (airport.Latitude - gpsY1) / (gpsY2 - gpsY1) * navigator.latitudeHeight;
				// The height is sampled at the decor position (the airport offset applied) and
				// clamped to at least 5, then raised 5 more. The airport root therefore sits at
				// least 10 units up.
				Vector3 airportPos = new Vector3(transform.position.x + relativeX,
					Mathf.Max(5f, PartTerrain.SampleHeight(
					new Vector3(transform.position.x + relativeX + airport.Offset.x, 0f,
						transform.position.z + relativeY + airport.Offset.z)) - 1000f) + 5f,
					transform.position.z + relativeY);
				GameObject airportObject = (GameObject)Instantiate(
					Resources.Load("Elements/Airports/airport"), airportPos,
					Quaternion.identity);
				airportObject.transform.parent = Elements;
				airportObject.name = airport.Ident;
				TargetTag airportTargetTag = airportObject.GetComponentInChildren<TargetTag>();
				airportTargetTag.Name = airport.Ident;
				Level.ActiveLevel.TargetTags.Add(airportObject.GetComponentInChildren<TargetTag>());
				// Registration happens first. Only a true result from SetRemoteWaypoint makes this
				// airport the radar target.
				if (navigator.SetRemoteWaypoint(airport.Ident, false))
				{
					Level.ActiveLevel.SetRadarTarget(airportTargetTag);
				}
				GameObject airportDecor = (GameObject)Instantiate(
					Resources.Load(string.Format("Elements/Airports/airport{0}", airport.BaseType)),
					airportObject.transform.position + airport.Offset, Quaternion.identity);
				airportDecor.transform.parent = airportObject.transform;
				airportDecor.transform.localEulerAngles = new Vector3(0f, airport.Heading, 0f);
				for(int i = 0; i < airport.Runways.Count; i++) {
					World_runway runway = airport.Runways[i];
					GameObject runwayObject = (GameObject)Instantiate(
						Resources.Load(string.Format("Elements/Runways/{0}", runway.Name)),
						airportObject.transform.position + runway.Offset, Quaternion.identity);
					runwayObject.transform.parent = airportObject.transform;
					runwayObject.transform.localEulerAngles = new Vector3(0f, runway.Heading, 0f);
					Master.FindGO(runwayObject, "platform").GetComponent<Renderer>().enabled = runway.Platform;
					// Type "2" runways swap the runway shader and hide the taxi road and the
					// takeoff tag.
					if(runway.Type == "2") {
						GameObject taxiroad = Master.FindGO(runwayObject, "taxiroad");
						GameObject taxirunway = Master.FindGO(runwayObject, "runway");
						taxirunway.GetComponent<Renderer>().material.shader = Shader.Find("CYVAVAN/Diffuse Detail125");
						taxiroad.SetActive(false);
						GameObject takeofftag = Master.FindGO(runwayObject, "TakeoffTag");
						takeofftag.SetActive(false);
					}
					GameObject leIdentGameObject = Master.FindGO(runwayObject, "le_ident");
					if (leIdentGameObject != null)
					{
						leIdentGameObject.GetComponent<TextMesh>().text = runway.LEIdent;
					}
					GameObject heIdentGameObject = Master.FindGO(runwayObject, "he_ident");
					if (heIdentGameObject != null)
					{
						heIdentGameObject.GetComponent<TextMesh>().text = runway.HEIdent;
					}
					if (WeatherSet.ActiveWeatherSet.Lights) {
						GameObject runwaylights = (GameObject)Instantiate(
							Resources.Load(string.Format("Elements/Runways/{0}lights", runway.Name)),
							airportObject.transform.position + runway.Offset, Quaternion.identity);
						runwaylights.transform.parent = runwayObject.transform;
						runwaylights.transform.localEulerAngles = Vector3.zero;
					}
					// The first runway decides where the airport's target tag sits and which way
					// it faces.
					if(i == 0) {
						airportTargetTag.transform.position = runwayObject.transform.position;
						airportTargetTag.transform.eulerAngles = runwayObject.transform.eulerAngles;
					}
				}
				foreach(World_building building in airport.Buildings) {
					Vector3 at = airportObject.transform.position + building.Offset;
					GameObject buildingObject = (GameObject)Instantiate(
						Resources.Load(string.Format("Elements/Buildings/{0}", building.Name)), at,
						Quaternion.identity);
					buildingObject.transform.parent = airportObject.transform;
					buildingObject.transform.localEulerAngles = new Vector3(0f, building.Heading, 0f);
				}
				// Recorded so the next reload's clearing in LoadTerrainStep1 removes it from the
				// list.
				navigator.InstantiatedElements.Add(airportObject);
			}
		}
		foreach(World_element element in navigator.Elements) {
			if(element.Latitude > gpsY1 && element.Latitude < gpsY2 &&
				element.Longitude > gpsX1 && element.Longitude < gpsX2) {
				float relativeX = (element.Longitude - gpsX1) / (gpsX2 - gpsX1) * navigator.longitudeWidth;
				float relativeY = (element.Latitude - gpsY1) / (gpsY2 - gpsY1) * navigator.latitudeHeight;
				if(!element.IsAir) {
					if(element.Id == "CAR") {
						// A carrier appears only when the current aircraft names a carrier type.
						// It is placed at height 0 rather than on the terrain.
						if(!string.IsNullOrEmpty(Level.ActiveLevel.AircraftItem.CarrierType)) {
							GameObject objectCarrier = (GameObject)Instantiate(
								Resources.Load(string.Format("Carriers/{0}", Level.ActiveLevel.AircraftItem.CarrierType)),
								new Vector3(transform.position.x + relativeX, 0,
									transform.position.z + relativeY),
								Quaternion.identity);
							objectCarrier.transform.parent = Elements;
							objectCarrier.name = "CAR";
							objectCarrier.GetComponentInChildren<TargetTag>().Name = "CAR";
							Level.ActiveLevel.TargetTags.Add(objectCarrier.GetComponentInChildren<TargetTag>());
							// Without weather lights, the carrier's landing lights are hidden if
							// the prefab has them.
							if (!WeatherSet.ActiveWeatherSet.Lights) {
								Transform landingLights = Master.FindGO(objectCarrier.transform, "LandingLights");
								if (landingLights != null)
									landingLights.gameObject.SetActive(false);
							}
							if (navigator.SetRemoteWaypoint("CAR", false)) {
								Level.ActiveLevel.SetRadarTarget(objectCarrier.GetComponentInChildren<TargetTag>());
							}
							navigator.InstantiatedElements.Add(objectCarrier);
							Level.ActiveLevel.SetActiveCarrier(Master.FindInChildrens(objectCarrier.transform, "Carrier").gameObject);
						}
					} else {
						// Ground objects sit on the sampled terrain height, clamped at 0 so
						// nothing goes below altitude 0.
						Vector3 objectPos = new Vector3(transform.position.x + relativeX,
							Mathf.Max(0f, PartTerrain.SampleHeight(
								new Vector3(transform.position.x + relativeX, 0f,
								transform.position.z + relativeY)) - 1000f),
							transform.position.z + relativeY);
						GameObject groundObject = (GameObject)Instantiate(
							Resources.Load(string.Format("Elements/{0}", element.ResourceName)), objectPos,
							Quaternion.identity);
						groundObject.transform.parent = Elements;
						groundObject.name = element.Id;
						TargetTag[] targetTags = groundObject.GetComponentsInChildren<TargetTag>();
						// Every element prefab must contain at least one TargetTag. The first
						// takes the element id and the others get the id plus their index; for
						// example, three tags on "SAM" become "SAM", "SAM1" and "SAM2".
						TargetTag target = targetTags[0];
						target.Name = element.Id;
						target.IsWaypoint = element.IsWaypoint;
						Level.ActiveLevel.TargetTags.Add(target);
						if (targetTags.Length > 1)
						{
							for (int i = 1; i < targetTags.Length; i++)
							{
								targetTags[i].Name = element.Id + i.ToString();
							}
						}
						// The destroyable root is lifted by its offset. Each destroyable part is
						// then dropped onto the terrain under its own x and z, plus its own
						// offset.
						if (groundObject.GetComponent<DestroyableTarget>() != null)
						{
							groundObject.transform.position = new Vector3(groundObject.transform.position.x, groundObject.transform.position.y + groundObject.GetComponent<DestroyableTarget>().VerticalOffset, groundObject.transform.position.z);
							foreach (DestroyableElement destroyableElement in groundObject.GetComponent<DestroyableTarget>().DestroyableElements)
							{
								destroyableElement.transform.position = new Vector3(destroyableElement.transform.position.x,
										Mathf.Max(0f, PartTerrain.SampleHeight(
											new Vector3(destroyableElement.transform.position.x, 0f,
											destroyableElement.transform.position.z)) - 1000f) + destroyableElement.VerticalOffset,
										destroyableElement.transform.position.z);
							}
						}
						if (navigator.SetRemoteWaypoint(element.Id, false))
						{
							Level.ActiveLevel.SetRadarTarget(target);
						}
						navigator.InstantiatedElements.Add(groundObject);
					}
				} else {
					// Air objects are parented under navigator.Airs rather than Elements, so a
					// reload does not destroy them. This name check keeps a reloaded tile from
					// spawning a second copy.
					if (!navigator.InstantiatedElements.Exists((a) =>
					{
						return a.name == element.Id;
					}))
					{
						// Spawned at height 10000 unless the object is a destroyable target, in
						// which case the lines below snap it to the ground.
						GameObject airObject = (GameObject)Instantiate(
							Resources.Load(string.Format("Elements/{0}", element.ResourceName)),
							new Vector3(transform.position.x + relativeX, 10000f,
								transform.position.z + relativeY), Quaternion.identity);
						airObject.transform.parent = navigator.Airs.transform;
						airObject.name = element.Id;
						TargetTag[] targetTags = airObject.GetComponentsInChildren<TargetTag>();
						TargetTag target = targetTags[0];
						target.Name = element.Id;
						target.IsWaypoint = element.IsWaypoint;
						Level.ActiveLevel.TargetTags.Add(target);
						if (targetTags.Length > 1)
						{
							for (int i = 1; i < targetTags.Length; i++)
							{
								targetTags[i].Name = element.Id + i.ToString();
							}
						}
						if (airObject.GetComponent<DestroyableTarget>() != null)
						{
							Vector3 newPos = new Vector3(transform.position.x + relativeX,
								Mathf.Max(0f, PartTerrain.SampleHeight(
									new Vector3(transform.position.x + relativeX, 0f,
									transform.position.z + relativeY)) - 1000f) + airObject.GetComponent<DestroyableTarget>().VerticalOffset,
								transform.position.z + relativeY);
							airObject.transform.position = newPos;
						}
						if (navigator.SetRemoteWaypoint(element.Id, false))
						{
							Level.ActiveLevel.SetRadarTarget(target);
						}
						navigator.InstantiatedElements.Add(airObject);
					}
				}
			}
		}
	}
}
