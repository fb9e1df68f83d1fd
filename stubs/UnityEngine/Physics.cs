// Stand-in for the Unity engine: Physics (the fixed step, trigger/collision messages, Raycast) and RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        const float Touch = 0.01f;
        /// <summary>
        /// A fixed downward pull, unlike Unity, where scripts can read and set Physics.gravity.
        /// </summary>
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static Dictionary<long, (Collider a, Collider b)> triggers = new Dictionary<long, (Collider, Collider)>();
        static Dictionary<long, (Rigidbody body, Component other)> contacts = new Dictionary<long, (Rigidbody, Component)>();

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, 0f, maxDistance, layerMask, null, out RaycastHit hit);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, 0f, maxDistance, layerMask, null, out hitInfo);
        }

        /// <summary>The nearest hit between the distances from and to on solid colliders' bounds (the ray
        /// starting inside one does not hit it unless from is negative) and on terrains, skipping the
        /// colliders under the transform ignore.</summary>
        internal static bool Cast(Ray ray, float from, float to, int layerMask, Transform ignore, out RaycastHit hit)
        {
            // Colliders are tested only by their axis-aligned bounds, so a ray can hit the empty
            // corners around a sphere or mesh, unlike Unity, which tests the real shape.
            hit = new RaycastHit();
            Vector3 origin = ray.origin, direction = ray.direction;
            float best = float.PositiveInfinity;
            foreach (Collider c in Engine.FindComponents<Collider>(false))
            {
                if (!c.Solid || (layerMask & (1 << c.gameObject.layer)) == 0 || ignore != null && c.transform.IsChildOf(ignore)) continue;
                if (Slab(c.bounds, origin, direction, out float near, out float far) && far >= 0f && near >= from && near <= to && near < best)
                {
                    best = near;
                    hit.collider = c;
                }
            }
            foreach (Terrain terrain in Engine.FindComponents<Terrain>(false))
            {
                if (!terrain.enabled || terrain.terrainData == null || (layerMask & (1 << terrain.gameObject.layer)) == 0) continue;
                if (terrain.Cast(origin, direction, from, Mathf.Min(to, best), out float distance) && distance < best)
                {
                    best = distance;
                    hit.collider = terrain.GetComponent<TerrainCollider>();
                }
            }
            if (float.IsPositiveInfinity(best)) return false;
            hit.distance = best;
            hit.point = origin + direction * best;
            return true;
        }

        /// <summary>Where the line through the ray enters and leaves the box (distances, negative behind
        /// the origin).</summary>
        internal static bool Slab(Bounds box, Vector3 origin, Vector3 direction, out float near, out float far)
        {
            near = float.NegativeInfinity;
            far = float.PositiveInfinity;
            Vector3 lo = box.min, hi = box.max;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
                float l = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
                float h = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < l || o > h) return false;
                    continue;
                }
                float t1 = (l - o) / d, t2 = (h - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far;
        }

        /// <summary>One fixed step, run by the frame loop after FixedUpdate.</summary>
        public static void Simulate(float step)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<Collider> colliders = new List<Collider>();
            List<Joint> joints = new List<Joint>();
            List<Terrain> terrains = new List<Terrain>();
            foreach (Component c in Engine.FindComponents<Component>(false))
            {
                if (c is Rigidbody body) bodies.Add(body);
                else if (c is Collider collider && collider.enabled) colliders.Add(collider);
                else if (c is Joint joint) joints.Add(joint);
                else if (c is Terrain terrain && terrain.enabled && terrain.terrainData != null) terrains.Add(terrain);
            }
            Dictionary<Collider, Rigidbody> attached = new Dictionary<Collider, Rigidbody>();
            Dictionary<Rigidbody, List<Collider>> parts = new Dictionary<Rigidbody, List<Collider>>();
            foreach (Rigidbody body in bodies) parts[body] = new List<Collider>();
            foreach (Collider c in colliders)
            {
                Rigidbody body = c.attachedRigidbody;
                attached[c] = body;
                if (body != null && parts.ContainsKey(body) && (c.Solid || c is WheelCollider)) parts[body].Add(c);
            }

            foreach (Joint joint in joints)
                if (!joint.anchored) joint.Anchor();
            Dictionary<Rigidbody, Bounds?> before = new Dictionary<Rigidbody, Bounds?>();
            foreach (Rigidbody body in bodies)
            {
                before[body] = SolidBounds(parts[body]);
                body.Integrate(step);
            }
            List<Collider> solids = colliders.FindAll(c => c.Solid);
            Bounds[] solidBoxes = solids.ConvertAll(c => c.bounds).ToArray();
            Dictionary<long, (Rigidbody, Component)> touching = new Dictionary<long, (Rigidbody, Component)>();
            // Support only ever moves a body up and stops its downward speed, while Unity's solver
            // also pushes overlapping bodies apart sideways and applies friction and bounce.
            foreach (Rigidbody body in bodies)
                if (!body.isKinematic && !body.sleeping) Support(body, parts[body], before[body], solids, solidBoxes, terrains, step, touching);
            foreach (Joint joint in joints) joint.Hold(step);

            Dictionary<long, (Rigidbody, Component)> ended = contacts;
            contacts = touching;
            // Collision messages go out with no argument, unlike Unity, which passes a Collision
            // to handlers that take one, and no OnCollisionStay is ever sent here.
            foreach (KeyValuePair<long, (Rigidbody body, Component other)> pair in touching)
                if (!ended.ContainsKey(pair.Key)) Collide("OnCollisionEnter", pair.Value.body, pair.Value.other);
            foreach (KeyValuePair<long, (Rigidbody body, Component other)> pair in ended)
                if (!touching.ContainsKey(pair.Key) && pair.Value.body && pair.Value.other) Collide("OnCollisionExit", pair.Value.body, pair.Value.other);
            Triggers(colliders, attached);
        }

        static Bounds? SolidBounds(List<Collider> parts)
        {
            Bounds? all = null;
            foreach (Collider c in parts)
            {
                if (!c.Solid) continue;
                Bounds box = c.bounds;
                if (all.HasValue) box.Encapsulate(all.Value);
                all = box;
            }
            return all;
        }

        /// <summary>Keeps a body from sinking: its grounded wheels hold it at their rest length above the
        /// ground (and brake it), and its solid colliders rest on the top of a solid collider they came
        /// down onto, or on the terrain under them. Downward speed stops where it is held.</summary>
        static void Support(Rigidbody body, List<Collider> parts, Bounds? before, List<Collider> solids, Bounds[] solidBoxes, List<Terrain> terrains, float step, Dictionary<long, (Rigidbody, Component)> touching)
        {
            Transform own = body.transform;
            float lift = 0f;
            bool held = false;
            foreach (Collider part in parts)
            {
                if (!(part is WheelCollider wheel) || !wheel.Probe(out WheelHit hit, out float distance)) continue;
                // A grounded wheel sets the body straight to its rest length, and braking only
                // trims ground-relative sideways slip, unlike Unity's WheelCollider, which pushes
                // with a suspension spring and models tire friction.
                lift = Mathf.Max(lift, wheel.RestLength - distance);
                held |= distance <= wheel.RestLength + Touch;
                Rigidbody ground = hit.collider != null ? hit.collider.attachedRigidbody : null;
                Vector3 slip = body.velocity - (ground != null ? ground.velocity : Vector3.zero);
                slip.y = 0f;
                float slow = wheel.brakeTorque / Mathf.Max(wheel.radius, 0.01f) / body.mass * step;
                if (slow > 0f) body.velocity -= slip.magnitude <= slow ? slip : slip.normalized * slow;
            }
            Bounds? after = SolidBounds(parts);
            if (before.HasValue && after.HasValue)
            {
                Bounds now = after.Value;
                Vector3 lo = now.min, hi = now.max;
                for (int i = 0; i < solids.Count; i++)
                {
                    Collider c = solids[i];
                    Vector3 min = solidBoxes[i].min, max = solidBoxes[i].max;
                    float top = max.y;
                    if (lo.x > max.x || hi.x < min.x || lo.z > max.z || hi.z < min.z) continue;
                    if (before.Value.center.y < top || lo.y > top + Touch || c.transform.IsChildOf(own)) continue;
                    lift = Mathf.Max(lift, top - lo.y);
                    held = true;
                    touching[Key(body, c)] = (body, c);
                }
                foreach (Terrain terrain in terrains)
                {
                    if (!terrain.Covers(now.center.x, now.center.z)) continue;
                    float ground = terrain.WorldHeight(now.center.x, now.center.z);
                    if (lo.y > ground + Touch) continue;
                    lift = Mathf.Max(lift, ground - lo.y);
                    held = true;
                    touching[Key(body, terrain)] = (body, terrain);
                }
            }
            if (lift > 0f) own.position += Vector3.up * lift;
            if (held && body.velocity.y < 0f) body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
        }

        static long Key(Object a, Object b)
        {
            return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
        }

        static void Collide(string message, Rigidbody body, Component other)
        {
            body.gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
            if (other.gameObject != body.gameObject) other.gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Pairs of a trigger and another collider whose bounds meet, where either has a body and
        /// they are not parts of the same body: Enter the first step, Stay after, Exit when they part
        /// (not when one is disabled or gone).</summary>
        static void Triggers(List<Collider> colliders, Dictionary<Collider, Rigidbody> attached)
        {
            List<Collider> live = colliders.FindAll(c => !(c is WheelCollider));
            Bounds[] boxes = live.ConvertAll(c => c.bounds).ToArray();
            Rigidbody[] owners = live.ConvertAll(c => attached[c]).ToArray();
            bool[] trigger = live.ConvertAll(c => c.isTrigger).ToArray();
            Dictionary<long, (Collider, Collider)> now = new Dictionary<long, (Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (!trigger[i] && !trigger[j] || ReferenceEquals(owners[i], owners[j])) continue;
                    Collider a = live[i], b = live[j];
                    // Overlap is judged by bounds, or the terrain's own test, rather than by the
                    // colliders' real shapes as in Unity.
                    bool meet = a is TerrainCollider ta ? !(b is TerrainCollider) && ta.Touches(boxes[j])
                        : b is TerrainCollider tb ? tb.Touches(boxes[i]) : boxes[i].Intersects(boxes[j]);
                    if (meet) now[a.GetInstanceID() < b.GetInstanceID() ? Key(a, b) : Key(b, a)] = (a, b);
                }
            }
            Dictionary<long, (Collider a, Collider b)> previous = triggers;
            triggers = now;
            foreach (KeyValuePair<long, (Collider a, Collider b)> pair in now)
                Trigger(previous.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter", pair.Value.a, pair.Value.b, attached);
            HashSet<Collider> present = new HashSet<Collider>(live);
            foreach (KeyValuePair<long, (Collider a, Collider b)> pair in previous)
                if (!now.ContainsKey(pair.Key) && present.Contains(pair.Value.a) && present.Contains(pair.Value.b))
                    Trigger("OnTriggerExit", pair.Value.a, pair.Value.b, attached);
        }

        static void Trigger(string message, Collider a, Collider b, Dictionary<Collider, Rigidbody> attached)
        {
            Tell(message, a, b, attached[a]);
            Tell(message, b, a, attached[b]);
        }

        /// <summary>Sends to the collider's object and, if it is another object, to its body's.</summary>
        static void Tell(string message, Collider self, Collider other, Rigidbody body)
        {
            if (!self.gameObject) return;
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }
}
