/*
 * Relays this camera's pre-cull and post-render events to the CharacterShadow component on its
 * parent transform.
 */
using UnityEngine;

/// <summary>
/// The empty path hides this helper from the Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
    void OnPreCull()
    {
        CharacterShadow parent = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
        parent.OnPreCull();
    }

    void OnPostRender()
    {
        CharacterShadow parent = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
        parent.OnPostRender();
    }
}
