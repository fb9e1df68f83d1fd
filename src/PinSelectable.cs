/// <summary>
/// Implements selectable pin
/// </summary>
public class PinSelectable : PinClickable
{
    public UnityEngine.GameObject GoSelected;
    public UnityEngine.GameObject GoNormal;
    #region Selection

    /// <summary>
    /// Stores the information if pin is selected (allows partner to know about it)
    /// </summary>
    protected bool selected = false;

    /// <summary>
    /// Marks this ItemSelectable object as if it is selected. This potentially allows item partners to behave differently can access status
    /// </summary>
    public virtual bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            // The field is stored before the objects are toggled, so the getter reports the new
            // state even when either look object is unassigned.
            selected = value;
            if (selected)
            {
                // Each look object is optional; a null one is skipped, so a pin with only one look
                // just shows or hides that one.
                if (GoSelected != null)
                {
                    GoSelected.SetActive(true);
                }
                if (GoNormal != null)
                {
                    GoNormal.SetActive(false);
                }
            }
            else
            {
                if (GoSelected != null)
                {
                    GoSelected.SetActive(false);
                }
                if (GoNormal != null)
                {
                    GoNormal.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Empty by default; subclasses override it to react to a click at a position relative to the
    /// pin.
    /// </summary>
    public virtual void InnerClick(UnityEngine.Vector2 RelativePosition)
    {
    }

    /// <summary>
    /// Stub to be used by a simple tooltip type object. Tooltips are simple objects and usually do not implement anything
    /// in "click" method and OnSelected method is the only way to implement something
    /// </summary>
    public virtual void SelectedChanged() { }

    #endregion

}
