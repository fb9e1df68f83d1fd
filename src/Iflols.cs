/*
 * Each physics step measures the active aircraft's angles to this object, sets Approach, moves
 * Meatball vertically from the elevation angle, and shows Alarm when that angle leaves a band
 * while the aircraft is INVOLO.
 */
using UnityEngine;

public class Iflols : MonoBehaviour
{
    public Transform Meatball;

    public Transform Alarm;

    public float VAngle;

    public float HAngle;

    public bool Approach;

    private void FixedUpdate()
    {
        var sight = transform.position - Level.ActiveLevel.ActiveAircraft.transform.position;
        // Aircraft position dropped to height 27.2, so the angle to sight is elevation from that
        // height.
        var levelSight = transform.position - new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x, 27.2f, Level.ActiveLevel.ActiveAircraft.transform.position.z);
        VAngle = Vector3.Angle(sight, levelSight);
        HAngle = Vector3.Angle(transform.forward, levelSight);
        if (Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position) < 6000f && HAngle < 20f)
        {
            Approach = true;
        }
        else
        {
            Approach = false;
        }
        // Above 27.4 the angle turns negative.
        if (Level.ActiveLevel.ActiveAircraft.transform.position.y > 27.4f)
        {
            VAngle = -VAngle;
        }
        VAngle += 4f;
        // Example: raw 0 becomes 4, times 0.15 gives y -0.6; the clamp keeps y within -1 to 1.
        Meatball.localPosition = new Vector3(Meatball.localPosition.x, -1f * Mathf.Max(Mathf.Min(VAngle * 0.15f, 1f), -1f), Meatball.localPosition.z);
        if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO)
        {
            if (VAngle > 4f || VAngle < -6f)
            {
                Alarm.GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                Alarm.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        else
        {
            Alarm.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
