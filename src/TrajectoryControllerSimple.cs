/*
 * Moves a rigidbody toward a waypoint taken from the children of Trajectory. Start sets full
 * speed, faces child 1 and makes it NextTarget. Each physics step while playing, FixedUpdate turns
 * the yaw toward NextTarget, eases the speed toward TargetSpeed and sets the velocity along
 * forward; otherwise it stops the body.
 */
using UnityEngine;

public class TrajectoryControllerSimple : MonoBehaviour
{
    public Transform Trajectory;
    public int StartFromPoint = 0;
    [HideInInspector]
    public Transform NextTarget;
    protected float currentSpeed;
    public float TargetSpeed = 15.0f;
    public float SpeedFactor = 0.1f;
    public bool RandomStart = true;
    // Use this for initialization
    public virtual void Start()
    {
        currentSpeed = TargetSpeed;
        int firstTarget = 1;
        // Needs at least two children under Trajectory, because GetChild(1) is used.
        transform.LookAt(Trajectory.transform.GetChild(firstTarget).position);
        NextTarget = Trajectory.transform.GetChild(firstTarget);
    }

    protected virtual void FixedUpdate()
    {
        if (Master.GameState == eGameState.PLAYING)
        {
            Vector3 relativePos = NextTarget.position - transform.position;
            Quaternion rotation = Quaternion.LookRotation(relativePos);
            // Differences of 1 degree or less leave the heading alone.
            if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, rotation.eulerAngles.y)) > 1.0f)
            {
                // With a 0.02 s step the factor is 0.001, so each step covers a thousandth of the
                // remaining turn.
                rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime / 20.0f);
                transform.eulerAngles = new Vector3(0f, rotation.eulerAngles.y, 0f); //Dimentica roll e pitch
            }
            // With SpeedFactor 0.1 and a 0.02 s step, each step closes 0.2% of the gap to
            // TargetSpeed.
            currentSpeed = Mathf.Lerp(currentSpeed, TargetSpeed, Time.deltaTime * SpeedFactor);
            GetComponent<Rigidbody>().velocity = transform.forward * currentSpeed;
        }
        else GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
