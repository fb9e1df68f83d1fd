using UnityEngine;

/// <summary>
/// A screen element that shows a GUITexture. It is laid out as AnElement does, then given the
/// texture's proportions, keeping its aligned edges in place.
/// </summary>
public class AnTexture : AnElement
{
    public override void Start()
    {
        base.Start();

        Texture texture = GetComponent<GUITexture>().texture;
        Vector3 size = transform.localScale;
        Vector3 fitted;
        if (ScaleType == eAnControlScaleType.SCALEBYWIDTH)
        {
            fitted = new Vector3(size.x, size.y * texture.height / texture.width, 1f);
        }
        else
        {
            fitted = new Vector3(size.x * texture.width / texture.height, size.y, 1f);
        }
        transform.localScale = fitted;

        // The centre moves by half the change, away from the aligned edges.
        float dx = (fitted.x - size.x) / 2f * (Align == eAnControlAlign.LEFT ? 1f : -1f);
        float dy = (fitted.y - size.y) / 2f * (VAlign == eAnControlVAlign.BOTTOM ? 1f : -1f);
        transform.localPosition += new Vector3(dx, dy, 0f);
    }
}
