/*
 * Shows a per-user string stored in PlayerPrefs under VariableName plus the local user id, or
 * hides the text.
 */
using UnityEngine;

public class TextString : AnElement
{
	public string VariableName = string.Empty;

	public override void Start()
	{
		base.Start();

		string refValue = PlayerPrefs.GetString(VariableName + Social.localUser.id, string.Empty);

		// An absent key returns the empty default, which hides the label.
		if (!string.IsNullOrEmpty(refValue))
		{
			this.transform.GetComponent<GUIText>().text = refValue;
			this.transform.GetComponent<GUIText>().enabled = true;
		}
		else
		{
			this.transform.GetComponent<GUIText>().enabled = false;
		}
	}
}
