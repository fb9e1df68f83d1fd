/*
 * Displays the current user's saved rectangle count on start.
 */
using UnityEngine;

public class TextResults : AnElement
{
	public override void Start()
	{
		base.Start();

		string text = string.Empty;

		// Groups thousands, e.g. 12345 shows as 12,345 in an English culture.
		text += string.Format("{0:#,##0}\n\n", PlayerPrefs.GetInt("StatRectangles" + Social.localUser.id, 0));

		GetComponent<GUIText>().text = text;
	}
}
