using UnityEngine;

/// <summary>
/// Animates the water of the Ocean object, which follows the aircraft: the waves scroll with
/// time, and the water map (the terrain parts' depth map) is tiled to the world size and kept
/// still on the world as the ocean moves.
/// </summary>
public class CyvavanWaterMove : MonoBehaviour
{
    /// <summary>
    /// Wave scroll, in texture units per second.
    /// </summary>
    public Vector2 WaveSpeed = new Vector2(0.01f, 0.005f);

    private Vector2 waveOffset = Vector2.zero;
    private Vector2 waterMapTiling = Vector2.one;
    private float waterMapSize = 1f;

    /// <summary>
    /// The water map covers size world units on each side, centred on the world origin.
    /// </summary>
    public void SetWaterMapSize(float size)
    {
        waterMapSize = size;
        Vector3 extent = GetComponent<Renderer>().bounds.size;
        waterMapTiling = new Vector2(extent.x / size, extent.z / size);
        GetComponent<Renderer>().material.SetTextureScale("_WaterMap", waterMapTiling);
    }

    void Update()
    {
        Material mat = GetComponent<Renderer>().material;

        waveOffset = new Vector2(Mathf.Repeat(waveOffset.x + WaveSpeed.x * Time.deltaTime, 1f),
            Mathf.Repeat(waveOffset.y + WaveSpeed.y * Time.deltaTime, 1f));
        mat.SetTextureOffset("_MainTex", waveOffset);

        // The ocean's centre sits at its position, so its south-west corner is half its extent
        // away; the map's south-west corner is half the map size from the origin.
        mat.SetTextureOffset("_WaterMap", new Vector2(
            transform.position.x / waterMapSize + 0.5f - waterMapTiling.x / 2f,
            transform.position.z / waterMapSize + 0.5f - waterMapTiling.y / 2f));
    }
}
