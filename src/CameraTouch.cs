using UnityEngine;

/// <summary>
/// Zoom of the outside camera (the level's MainCamera), on CameraGroup. It moves the field of view
/// toward its starting value times 2 to the power of the target zoom, so SetTargetZoom(-1) halves
/// it, as when a missile is fired, and SetTargetZoom(0) brings it back.
/// </summary>
public class CameraTouch : MonoBehaviour
{
    /// <summary>
    /// Zoom units per second.
    /// </summary>
    public float ZoomSpeed = 2f;

    private Camera zoomCamera;
    private float initialFieldOfView;
    private float zoom;
    private float targetZoom;

    void Start()
    {
        zoomCamera = ZoomCamera();
        initialFieldOfView = zoomCamera.fieldOfView;
    }

    protected virtual Camera ZoomCamera()
    {
        return Level.ActiveLevel.MainCamera.GetComponent<Camera>();
    }

    public void SetTargetZoom(float Zoom)
    {
        targetZoom = Zoom;
    }

    void Update()
    {
        if (zoom == targetZoom)
        {
            return;
        }
        zoom = Mathf.MoveTowards(zoom, targetZoom, Time.deltaTime * ZoomSpeed);
        zoomCamera.fieldOfView = initialFieldOfView * Mathf.Pow(2f, zoom);
    }
}
