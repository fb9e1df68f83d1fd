using UnityEngine;

/// <summary>
/// The chase camera, on CameraGroup. Each frame it sits CameraDistance behind and CameraHeight
/// above the active aircraft, turning smoothly with it. ToggleRotation switches between following
/// the aircraft's whole rotation and following only its heading, with a level horizon, as during
/// refuelling.
/// </summary>
public class CameraSmooth : MonoBehaviour
{
    public float RotationDamping = 3f;

    private bool followRotation = true;

    public void ToggleRotation()
    {
        followRotation = !followRotation;
    }

    void LateUpdate()
    {
        AircraftBase aircraft = Level.ActiveLevel.ActiveAircraft;
        if (aircraft == null)
        {
            return;
        }

        Quaternion target = followRotation ? aircraft.transform.rotation : Quaternion.Euler(0f, aircraft.transform.eulerAngles.y, 0f);
        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * RotationDamping);
        transform.position = aircraft.transform.position + transform.rotation * new Vector3(0f, aircraft.CameraHeight, -aircraft.CameraDistance);
    }
}
