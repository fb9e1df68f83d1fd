/// <summary>
/// Kind of the running level, used to pick the in-game panels and the analytics events.
/// </summary>
public enum eLevelType
{
    TRAINING,
    DOGFIGHT,
    LIVE,
    BUILD
}
