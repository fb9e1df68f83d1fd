using UnityEngine;

/// <summary>
/// Zoom of the inner cockpit camera, on that camera: CameraTouch's zoom, applied to its own camera.
/// </summary>
public class CameraCockpitTouch : CameraTouch
{
    protected override Camera ZoomCamera()
    {
        return GetComponent<Camera>();
    }
}
