// Stand-in for the Unity engine: WheelCollider (ground ray below the wheel, brakes), WheelHit, JointSpring.
using System;

namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelHit
    {
        public Collider collider { get; internal set; }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public JointSpring suspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        public float steerAngle;
        public float brakeTorque;

        public bool isGrounded { get { return Probe(out WheelHit hit, out float distance); } }

        public bool GetGroundHit(out WheelHit hit)
        {
            return Probe(out hit, out float distance);
        }

        /// <summary>The distance from the wheel's centre down to the ground when the ground is within
        /// radius + suspensionDistance below it (negative when the centre has sunk under a surface).
        /// The wheel's own body is not ground.</summary>
        internal bool Probe(out WheelHit hit, out float distance)
        {
            hit = new WheelHit();
            distance = 0f;
            if (!enabled || radius <= 0f || !gameObject.activeInHierarchy) return false;
            float reach = radius + suspensionDistance;
            Rigidbody body = attachedRigidbody;
            Transform own = body != null ? body.transform : transform;
            if (!Physics.Cast(new Ray(transform.position, Vector3.down), -reach, reach, ~0, own, out RaycastHit ground)) return false;
            hit.collider = ground.collider;
            distance = ground.distance;
            return true;
        }

        /// <summary>The height above the ground that the wheel holds its centre at.</summary>
        internal float RestLength { get { return radius + suspensionDistance * (1f - suspensionSpring.targetPosition); } }

        internal override bool Solid { get { return false; } }

        internal override Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.one * (2f * radius));
        }
    }
}
