// Stand-in for the NGUI user-interface plug-in: UIWidget, the base of every drawn element.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // NGUI keeps a widget at least this many pixels wide.
    const int MinSize = 2;

    int widgetWidth = 100;

    /// <summary>The colour's alpha.</summary>
    public float alpha = 1f;

    public int width
    {
        get { return widgetWidth; }
        set { widgetWidth = value < MinSize ? MinSize : value; }
    }
}
