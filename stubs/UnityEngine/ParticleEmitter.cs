// Stand-in for the Unity engine: the legacy ParticleEmitter (counts what Emit adds, draws nothing).
using System;

namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        static readonly System.Random counts = new System.Random(0);

        public bool emit = true;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        [NonSerialized] int particles;

        public int particleCount { get { return particles; } }

        /// <summary>Emits a number of particles between minEmission and maxEmission.</summary>
        public void Emit()
        {
            particles += (int)Math.Round(minEmission + (maxEmission - minEmission) * counts.NextDouble());
        }

        public void ClearParticles()
        {
            particles = 0;
        }
    }
}
