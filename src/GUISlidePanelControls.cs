/// <summary>
/// The sliding panel of extra flight controls. Setting ControlsDisabled switches its controls off,
/// which hides them, or back on.
/// </summary>
public class GUISlidePanelControls : SlidePanelBase
{
    private bool controlsDisabled;

    public bool ControlsDisabled
    {
        get { return controlsDisabled; }
        set
        {
            controlsDisabled = value;
            foreach (AnControl control in GetComponentsInChildren<AnControl>(true))
            {
                control.enabled = !value;
            }
        }
    }
}
