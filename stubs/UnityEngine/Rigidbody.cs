// Stand-in for the Unity engine: Rigidbody (moved by Physics.Simulate each fixed step) and ForceMode.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 centerOfMass;
        [NonSerialized] Vector3 linear, angular;
        [NonSerialized] Vector3 acceleration, velocityChange;
        [NonSerialized] internal bool sleeping;

        public Vector3 velocity
        {
            get { return linear; }
            set { linear = value; sleeping = false; }
        }

        public Vector3 angularVelocity
        {
            get { return angular; }
            set { angular = value; sleeping = false; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            if (mode == ForceMode.Force) acceleration += force / mass;
            else if (mode == ForceMode.Acceleration) acceleration += force;
            else if (mode == ForceMode.Impulse) velocityChange += force / mass;
            else velocityChange += force;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }

        /// <summary>Stops the body until it is woken, pushed or given a velocity.</summary>
        public void Sleep()
        {
            linear = angular = Vector3.zero;
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        /// <summary>One step: forces and gravity into the velocity, drag, then the move of the transform
        /// from where it is now. Kinematic and sleeping bodies only drop their forces.</summary>
        internal void Integrate(float dt)
        {
            Vector3 a = acceleration, dv = velocityChange;
            acceleration = velocityChange = Vector3.zero;
            if (isKinematic || sleeping) return;
            if (useGravity) a += Physics.gravity;
            linear = (linear + a * dt + dv) * Mathf.Max(0f, 1f - drag * dt);
            angular *= Mathf.Max(0f, 1f - angularDrag * dt);
            Transform t = transform;
            t.position += linear * dt;
            float speed = angular.magnitude;
            if (speed > 0f) t.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angular / speed) * t.rotation;
        }
    }
}
