/*
 * Side view that follows the active aircraft every frame from a fixed world offset.
 */
using UnityEngine;

public class ReplayCameraSide : ReplayCamera
{
    void Update()
    {
        transform.position = Level.ActiveLevel.ActiveAircraft.transform.position + new Vector3(-50, 10, 30);
        transform.LookAt(Level.ActiveLevel.ActiveAircraft.transform);
    }

    public override void SetZoom(float Zoom)
    {
       if (Level.ActiveLevel.MainCamera.activeSelf)
		{
           // Unlike the base, zoom works both ways: with 60, zoom 0.5 gives 80 and -0.5 gives 40.
           Level.ActiveLevel.MainCamera.GetComponent<Camera>().fieldOfView = InitialFieldOfView + Zoom * InitialFieldOfView / 1.5f;
		}
    }
}
