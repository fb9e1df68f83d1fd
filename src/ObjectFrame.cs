/*
 * Replay frame data: a pose and event string; ObjectFrame2 adds a second pose.
 */
using UnityEngine;

public class ObjectFrame
{
    public Vector3 Position;
    public Vector3 EulerAngles;
    public string Events = string.Empty;
}

public class ObjectFrame2 : ObjectFrame
{
    public Vector3 Position2;
    public Vector3 EulerAngles2;
}
