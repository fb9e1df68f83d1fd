using UnityEngine;

/// <summary>
/// The tutorial's pointer. While enabled it draws one of its icons, picked by SetIcon, centred at
/// its position's x and y (viewport units) and turned by its position's z in degrees, clockwise
/// from pointing up.
/// </summary>
public class GUIIndicator : MonoBehaviour
{
    public Texture[] Icons;

    /// <summary>
    /// Side of the icon, as a fraction of the screen height.
    /// </summary>
    public float Size = 0.1f;

    private int icon;

    public void SetIcon(int Icon)
    {
        icon = Icon;
    }

    void OnGUI()
    {
        Vector2 pivot = new Vector2(transform.position.x * Screen.width, (1f - transform.position.y) * Screen.height);
        float side = Size * Screen.height;

        Matrix4x4 m = GUI.matrix;
        GUIUtility.RotateAroundPivot(transform.position.z, pivot);
        GUI.DrawTexture(new Rect(pivot.x - side / 2f, pivot.y - side / 2f, side, side), Icons[icon]);
        GUI.matrix = m;
    }
}
