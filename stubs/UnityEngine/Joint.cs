// Stand-in for the Unity engine: Joint, the base of the joints (connected body, offset taken when made).
using System;

namespace UnityEngine
{
    public class Joint : Component
    {
        Rigidbody connected;
        [NonSerialized] internal bool anchored;
        [NonSerialized] bool toBody;
        [NonSerialized] Vector3 offset;
        [NonSerialized] Quaternion turn;

        /// <summary>The body this one is held to; none holds it to the world where it is.</summary>
        public Rigidbody connectedBody
        {
            get { return connected; }
            set
            {
                connected = value;
                anchored = false;
            }
        }

        /// <summary>Takes the body's position and rotation relative to the connected body (or the world).</summary>
        internal void Anchor()
        {
            Transform t = transform;
            toBody = connected != null;
            Quaternion inverse = toBody ? Quaternion.Inverse(connected.transform.rotation) : Quaternion.identity;
            offset = inverse * (toBody ? t.position - connected.transform.position : t.position);
            turn = inverse * t.rotation;
            anchored = true;
        }

        /// <summary>Applies the joint to its body after the step; a joint whose connected body is gone holds nothing.</summary>
        internal void Hold(float dt)
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (!anchored || body == null || body.isKinematic || toBody && connected == null) return;
            Vector3 position = toBody ? connected.transform.position + connected.transform.rotation * offset : offset;
            Quaternion rotation = toBody ? connected.transform.rotation * turn : turn;
            Hold(body, position, rotation, toBody ? connected.velocity : Vector3.zero, dt);
        }

        internal virtual void Hold(Rigidbody body, Vector3 position, Quaternion rotation, Vector3 connectedVelocity, float dt) { }
    }
}
