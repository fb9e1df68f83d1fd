/*
 * Records and replays an object's world pose. Outside replay, events queue into a
 * semicolon-separated string, and the next recorded frame carries that string along with position
 * and rotation. On start the object registers in the active level's replay list, and playback
 * applies only the pose.
 */
using UnityEngine;

public class ReplayObject : MonoBehaviour
{
    protected string PendingReplayEvents = string.Empty;

    public void AddPendingReplayEvents(string ReplayEvent)
    {
        if (!Master.Replay)
        {
            // The separator goes only between events, so two events give "a;b" with no leading
            // semicolon.
            if (!string.IsNullOrEmpty(PendingReplayEvents))
            {
                PendingReplayEvents += ";";
            }
            PendingReplayEvents += ReplayEvent;
        }
    }

    protected virtual void Start()
    {
        Level.ActiveLevel.ReplayObjectList.Add(gameObject);
    }

    public virtual void SetReplayFrame(ObjectFrame Frame)
    {
        transform.position = Frame.Position;
        transform.eulerAngles = Frame.EulerAngles;
    }

    public virtual void InitReplay(ObjectFrame Frame)
    {
        transform.position = Frame.Position;
        transform.eulerAngles = Frame.EulerAngles;
    }

    public virtual ObjectFrame RecordReplayFrame()
    {
        ObjectFrame Result = new ObjectFrame();
        Result.Position = transform.position;
        Result.EulerAngles = transform.eulerAngles;
        Result.Events = PendingReplayEvents;
        // Clearing right after capture ties each event to exactly one frame.
        PendingReplayEvents = string.Empty;

        return Result;
    }

    public static void CreateInstance(string resourceName)
    {
    }
}
