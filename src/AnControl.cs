using UnityEngine;

/// <summary>
/// Base of the screen elements that take focus, such as the texture buttons: it keeps the focus
/// state that GotFocus and LostFocus switch; a control switched off loses the focus.
/// </summary>
public class AnControl : AnElement
{
    [HideInInspector]
    public bool Focused;

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
        if (Focused)
        {
            LostFocus();
        }
    }

    public virtual void GotFocus()
    {
        Focused = true;
    }

    public virtual void LostFocus()
    {
        Focused = false;
    }
}
