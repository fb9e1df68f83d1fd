// Stand-in for the Unity engine: Renderer, MeshRenderer, LineRenderer, TrailRenderer, ParticleRenderer, Light and Projector (they hold values, draw nothing).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
        /// <summary>The box of what the renderer draws, in its own space (a mesh's bounds); set by
        /// whoever builds the object, as there are no meshes here.</summary>
        public Bounds localBounds;
        Material shared;
        [NonSerialized] Material ownInstance;

        /// <summary>The world-space box around localBounds.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c = localBounds.center, e = localBounds.extents;
                Bounds world = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(transform.TransformPoint(c + corner));
                }
                return world;
            }
        }

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; }
        }

        /// <summary>The renderer's own material: the shared one is copied the first time, as the
        /// engine does, so changes do not reach other renderers.</summary>
        public Material material
        {
            get
            {
                if (shared == null) return null;
                if (!ReferenceEquals(shared, ownInstance))
                {
                    ownInstance = new Material(shared);
                    ownInstance.name = shared.name + " (Instance)";
                    shared = ownInstance;
                }
                return shared;
            }
            set { shared = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public int positionCount = 2;

        public void SetPosition(int index, Vector3 position) { }
    }

    public class TrailRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }

    public class Light : Behaviour { }

    public class Projector : Behaviour
    {
        public Material material;
    }
}
