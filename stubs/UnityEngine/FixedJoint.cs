// Stand-in for the Unity engine: FixedJoint (keeps the body's pose relative to the connected body).
namespace UnityEngine
{
    public class FixedJoint : Joint
    {
        internal override void Hold(Rigidbody body, Vector3 position, Quaternion rotation, Vector3 connectedVelocity, float dt)
        {
            body.transform.position = position;
            body.transform.rotation = rotation;
            body.velocity = connectedVelocity;
        }
    }
}
