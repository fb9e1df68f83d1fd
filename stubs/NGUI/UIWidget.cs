// Stand-in for the NGUI user-interface plug-in: UIWidget, the base of every drawn element.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // NGUI keeps a widget at least this many pixels wide and high.
    const int MinSize = 2;

    Color widgetColor = Color.white;
    int widgetWidth = 100;
    int widgetHeight = 100;

    public Color color
    {
        get { return widgetColor; }
        set { widgetColor = value; }
    }

    /// <summary>The colour's alpha.</summary>
    public float alpha
    {
        get { return widgetColor.a; }
        set { widgetColor.a = value; }
    }

    public int width
    {
        get { return widgetWidth; }
        set { widgetWidth = value < MinSize ? MinSize : value; }
    }

    public int height
    {
        get { return widgetHeight; }
        set { widgetHeight = value < MinSize ? MinSize : value; }
    }
}
