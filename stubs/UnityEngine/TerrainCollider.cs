// Stand-in for the Unity engine: TerrainCollider (the terrain of its object as a trigger partner).
namespace UnityEngine
{
    public class TerrainCollider : Collider
    {
        internal override bool Solid { get { return false; } }

        internal override Bounds WorldBounds()
        {
            Terrain terrain = GetComponent<Terrain>();
            if (terrain == null || terrain.terrainData == null) return base.WorldBounds();
            Vector3 size = terrain.terrainData.size;
            return new Bounds(terrain.transform.position + size * 0.5f, size);
        }

        /// <summary>True when the box reaches down to the terrain's surface somewhere over its footprint
        /// (sampled at the centre and the corners).</summary>
        internal bool Touches(Bounds box)
        {
            Terrain terrain = GetComponent<Terrain>();
            if (!enabled || terrain == null || !terrain.enabled || terrain.terrainData == null) return false;
            Bounds area = WorldBounds();
            Vector3 lo = box.min, hi = box.max, alo = area.min, ahi = area.max;
            if (lo.x > ahi.x || hi.x < alo.x || lo.z > ahi.z || hi.z < alo.z) return false;
            float ground = float.NegativeInfinity;
            foreach (Vector3 p in new[] { box.center, lo, hi, new Vector3(lo.x, 0f, hi.z), new Vector3(hi.x, 0f, lo.z) })
                ground = Mathf.Max(ground, terrain.WorldHeight(Mathf.Clamp(p.x, alo.x, ahi.x), Mathf.Clamp(p.z, alo.z, ahi.z)));
            return lo.y <= ground;
        }
    }
}
