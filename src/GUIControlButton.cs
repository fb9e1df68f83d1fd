using UnityEngine;

/// <summary>
/// Base of the in-game NGUI control buttons: while ControlsDisabled is set the button is greyed
/// out and takes no presses.
/// </summary>
public class GUIControlButton : MonoBehaviour
{
    [HideInInspector]
    public bool ControlsDisabled;

    protected virtual void Update()
    {
        UIButton button = GetComponent<UIButton>();
        if (button.isEnabled == ControlsDisabled)
        {
            button.isEnabled = !ControlsDisabled;
        }
    }
}
