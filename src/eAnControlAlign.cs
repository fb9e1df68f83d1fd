/// <summary>
/// Horizontal anchor of a screen element.
/// </summary>
public enum eAnControlAlign
{
    LEFT,
    RIGHT
}
