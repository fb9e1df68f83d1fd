using UnityEngine;

/// <summary>
/// The pause panel. GUIManager sets its background's alpha: opaque in single player, half in
/// multiplayer.
/// </summary>
public class MigPause : MonoBehaviour
{
    public UITexture TexBackground;
}
