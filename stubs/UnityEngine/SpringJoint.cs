// Stand-in for the Unity engine: SpringJoint (pulls the body toward its offset to the connected body).
namespace UnityEngine
{
    public class SpringJoint : Joint
    {
        public float spring = 10f;
        public float damper = 0.2f;

        internal override void Hold(Rigidbody body, Vector3 position, Quaternion rotation, Vector3 connectedVelocity, float dt)
        {
            Vector3 force = (position - body.transform.position) * spring - (body.velocity - connectedVelocity) * damper;
            body.velocity += force / body.mass * dt;
        }
    }
}
