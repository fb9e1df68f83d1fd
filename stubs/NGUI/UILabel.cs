// Stand-in for the NGUI user-interface plug-in: UILabel.
public class UILabel : UIWidget
{
    string labelText = string.Empty;

    /// <summary>The text shown; null is stored as empty, as NGUI does.</summary>
    public string text
    {
        get { return labelText; }
        set { labelText = value ?? string.Empty; }
    }
}
