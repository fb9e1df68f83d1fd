using UnityEngine;

/// <summary>
/// The panel that names what shot the player down.
/// </summary>
public class MigDestroyedBy : MonoBehaviour
{
    public UILabel LblDestroyedBy;

    public void Setup()
    {
        LblDestroyedBy.text = Level.ActiveLevel.DestroyedBy;
    }
}
