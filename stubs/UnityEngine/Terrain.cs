// Stand-in for the Unity engine: Terrain (its TerrainData's heights at its position; ground while active).
using System;

namespace UnityEngine
{
    public sealed class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public float basemapDistance = 1000f;

        public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom) { }

        /// <summary>The height at the world x/z, relative to the terrain's position (clamped to its edges).</summary>
        public float SampleHeight(Vector3 worldPosition)
        {
            Vector3 origin = transform.position, size = terrainData.size;
            return terrainData.GetInterpolatedHeight((worldPosition.x - origin.x) / size.x, (worldPosition.z - origin.z) / size.z);
        }

        internal float WorldHeight(float x, float z)
        {
            return transform.position.y + SampleHeight(new Vector3(x, 0f, z));
        }

        internal bool Covers(float x, float z)
        {
            Vector3 origin = transform.position, size = terrainData.size;
            return x >= origin.x && x <= origin.x + size.x && z >= origin.z && z <= origin.z + size.z;
        }

        /// <summary>Where the ray first goes from above the surface to below it, between the distances
        /// from and to: marched in half-cell steps, then refined by halving.</summary>
        internal bool Cast(Vector3 origin, Vector3 direction, float from, float to, out float distance)
        {
            distance = 0f;
            Vector3 size = terrainData.size;
            if (!Physics.Slab(new Bounds(transform.position + size * 0.5f, size), origin, direction, out float near, out float far)) return false;
            float a = Mathf.Max(near, from), end = Mathf.Min(far, to);
            if (a > end) return false;
            float start = Above(origin, direction, a);
            if (start <= 0f)
            {
                distance = a;
                return start == 0f;
            }
            float cell = Mathf.Min(size.x, size.z) / Math.Max(1, terrainData.heightmapResolution - 1);
            float step = Mathf.Max(cell * 0.5f, (end - a) / 4096f);
            while (a < end)
            {
                float b = Mathf.Min(a + step, end);
                if (b <= a) break;
                if (Above(origin, direction, b) <= 0f)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        float middle = (a + b) * 0.5f;
                        if (Above(origin, direction, middle) <= 0f) b = middle;
                        else a = middle;
                    }
                    distance = b;
                    return true;
                }
                a = b;
            }
            return false;
        }

        float Above(Vector3 origin, Vector3 direction, float t)
        {
            Vector3 p = origin + direction * t;
            return p.y - WorldHeight(p.x, p.z);
        }
    }
}
