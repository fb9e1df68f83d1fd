/// <summary>
/// Screen dimension that a screen element's size follows.
/// </summary>
public enum eAnControlScaleType
{
    SCALEBYWIDTH,
    SCALEBYHEIGHT
}
