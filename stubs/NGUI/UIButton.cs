// Stand-in for the NGUI user-interface plug-in: UIButton.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// Whether the button can be pressed. As in NGUI, a button with a collider is switched on and
    /// off through the collider (which is what receives the touches); one without, through its own
    /// enabled flag.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider buttonCollider = GetComponent<Collider>();
            return buttonCollider == null || buttonCollider.enabled;
        }
        set
        {
            Collider buttonCollider = GetComponent<Collider>();
            if (buttonCollider != null) buttonCollider.enabled = value;
            else enabled = value;
        }
    }
}
