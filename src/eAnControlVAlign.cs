/// <summary>
/// Vertical anchor of a screen element.
/// </summary>
public enum eAnControlVAlign
{
    TOP,
    BOTTOM
}
