/*
 * Replay viewpoint: enabling one puts the level's main camera under it with a zeroed local pose,
 * resets near plane and field of view, and shows its name as the camera title. Subclasses move
 * their own transform and the camera follows as a child.
 */
using UnityEngine;

public class ReplayCamera : MonoBehaviour
{
    public bool AlwaysInclude = false;
    public bool Important = false;
    public float InitialNearClipPlane = 1.0f;
    public float InitialFieldOfView = 60.0f;
    public string ReplayCameraName = string.Empty;

    protected virtual void OnEnable()
    {
        Level.ActiveLevel.MainCamera.GetComponent<Camera>().nearClipPlane = InitialNearClipPlane;
        Level.ActiveLevel.MainCamera.GetComponent<Camera>().fieldOfView = InitialFieldOfView;
        Level.ActiveLevel.MainCamera.transform.parent = transform;
        Level.ActiveLevel.MainCamera.transform.localPosition = new Vector3(0, 0, 0);
        Level.ActiveLevel.MainCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
        GameObject.Find("GUICameraTitle").GetComponent<GUIText>().text = ReplayCameraName;
        GameObject.Find("GUICameraTitle").GetComponent<GUIText>().enabled = true;
    }

    public virtual void SetZoom(float Zoom)
    {
        if (Level.ActiveLevel.MainCamera.activeSelf)
        {
            // Only negative zoom changes the view: with a field of view of 60, zoom -1 gives 40,
            // while any positive zoom leaves 60.
            Level.ActiveLevel.MainCamera.GetComponent<Camera>().fieldOfView = InitialFieldOfView + Mathf.Min(0, Zoom * InitialFieldOfView / 3.0f);
        }
    }
}
