// Stand-in for the Unity engine: Collider, the base of the collider shapes (world bounds, trigger flag).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The axis-aligned box around the shape in world space.</summary>
        public Bounds bounds { get { return WorldBounds(); } }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        /// <summary>A shape that rays hit and bodies rest on (wheels and terrain colliders are not: the
        /// terrain's heights serve instead).</summary>
        internal virtual bool Solid { get { return enabled && !isTrigger; } }
    }
}
