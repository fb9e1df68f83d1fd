// Stand-in for the NGUI user-interface plug-in: UITexture.
using UnityEngine;

public class UITexture : UIWidget
{
    Texture texture;

    public Texture mainTexture
    {
        get { return texture; }
        set { texture = value; }
    }
}
