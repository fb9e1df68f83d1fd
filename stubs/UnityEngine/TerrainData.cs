// Stand-in for the Unity engine: TerrainData (a height grid scaled to size, alphamaps, splat prototypes).
using System;

namespace UnityEngine
{
    public sealed class TerrainData : Object
    {
        int heightmapSamples = 33;
        int alphamapTexels = 512;
        [NonSerialized] float[,] heights;
        [NonSerialized] float[,,] alphamaps;

        /// <summary>World size: x and z span the grid, y is the height of a sample of 1.</summary>
        public Vector3 size = new Vector3(1000f, 600f, 1000f);
        SplatPrototype[] splats = new SplatPrototype[0];

        /// <summary>The texture layers; as in the engine, the terrain keeps copies of the ones it is given.</summary>
        public SplatPrototype[] splatPrototypes
        {
            get { return splats; }
            set { splats = Array.ConvertAll(value, p => new SplatPrototype { texture = p.texture, tileSize = p.tileSize, tileOffset = p.tileOffset }); }
        }

        /// <summary>Samples per side of the height grid; setting it clears the heights.</summary>
        public int heightmapResolution
        {
            get { return heightmapSamples; }
            set
            {
                heightmapSamples = Math.Max(2, value);
                heights = null;
            }
        }

        /// <summary>Texels per side of the alphamaps; setting it clears them.</summary>
        public int alphamapResolution
        {
            get { return alphamapTexels; }
            set
            {
                alphamapTexels = Math.Max(1, value);
                alphamaps = null;
            }
        }

        public int alphamapWidth { get { return alphamapTexels; } }
        public int alphamapHeight { get { return alphamapTexels; } }

        float[,] Heights
        {
            get { return heights ?? (heights = new float[heightmapSamples, heightmapSamples]); }
        }

        /// <summary>Writes heights[z, x] (0..1, clamped) with its first sample at (xBase, yBase).</summary>
        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            int rows = values.GetLength(0), columns = values.GetLength(1);
            if (xBase < 0 || yBase < 0 || xBase + columns > heightmapSamples || yBase + rows > heightmapSamples)
                throw new ArgumentException("X or Y base out of bounds. Setting up to " + (xBase + columns) + "x" + (yBase + rows) + " exceeds heightmap size of " + heightmapSamples);
            float[,] grid = Heights;
            for (int z = 0; z < rows; z++)
                for (int x = 0; x < columns; x++)
                    grid[yBase + z, xBase + x] = Mathf.Clamp01(values[z, x]);
        }

        /// <summary>The height in world units at x, y in 0..1 across the grid, bilinear between samples.</summary>
        public float GetInterpolatedHeight(float x, float y)
        {
            float[,] grid = Heights;
            int last = heightmapSamples - 1;
            float fx = Mathf.Clamp01(x) * last, fz = Mathf.Clamp01(y) * last;
            int x0 = Math.Min((int)fx, last - 1), z0 = Math.Min((int)fz, last - 1);
            float tx = fx - x0, tz = fz - z0;
            float near = grid[z0, x0] + (grid[z0, x0 + 1] - grid[z0, x0]) * tx;
            float far = grid[z0 + 1, x0] + (grid[z0 + 1, x0 + 1] - grid[z0 + 1, x0]) * tx;
            return (near + (far - near) * tz) * size.y;
        }

        /// <summary>Writes map[y, x, layer] with its first texel at (x, y); a map with another layer count
        /// starts the alphamaps afresh.</summary>
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            int rows = map.GetLength(0), columns = map.GetLength(1), layers = map.GetLength(2);
            if (x < 0 || y < 0 || x + columns > alphamapTexels || y + rows > alphamapTexels)
                throw new ArgumentException("X or Y base out of bounds. Setting up to " + (x + columns) + "x" + (y + rows) + " exceeds alphamap size of " + alphamapTexels);
            if (alphamaps == null || alphamaps.GetLength(2) != layers) alphamaps = new float[alphamapTexels, alphamapTexels, layers];
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++)
                    for (int layer = 0; layer < layers; layer++)
                        alphamaps[y + row, x + column, layer] = map[row, column, layer];
        }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            int layers = alphamaps != null ? alphamaps.GetLength(2) : splatPrototypes.Length;
            float[,,] map = new float[height, width, layers];
            if (alphamaps == null) return map;
            for (int row = 0; row < height; row++)
                for (int column = 0; column < width; column++)
                    for (int layer = 0; layer < layers; layer++)
                        map[row, column, layer] = alphamaps[y + row, x + column, layer];
            return map;
        }
    }
}
