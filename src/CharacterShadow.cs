using UnityEngine;

/// <summary>
/// A character's projected shadow. Its child camera (with CharacterShadowHelper) renders the
/// character into the shadow texture; around that pass the scene's fog is turned off, so the
/// shadow image is not fogged, and then restored.
/// </summary>
public class CharacterShadow : MonoBehaviour
{
    private bool fog;

    public void OnPreCull()
    {
        fog = RenderSettings.fog;
        RenderSettings.fog = false;
    }

    public void OnPostRender()
    {
        RenderSettings.fog = fog;
    }
}
