/*
 * Shows a stored per-user second count as a clock time, visible only once Master's training level
 * reaches Level.
 */
using System;
using UnityEngine;

public class TextTime : AnElement
{
	public int Level;
	public string VariableName = string.Empty;
	public float Factor = 1f;
	public string TimeFormat = "{0:mm:ss}";

	public override void Start()
	{
		base.Start();

		int result = 0;

		result = PlayerPrefs.GetInt(this.VariableName + Social.localUser.id, 0);

		// Factor scales the stored value first; with Factor 1, 125 becomes 02:05 under the default
		// format.
		GetComponent<GUIText>().text = string.Format(TimeFormat, DateTime.Today.AddSeconds(result/Factor));

		// A zero count stays hidden even when the level is reached.
		if ( Master.TrainingLevelReached >= this.Level && result>0)
		{
			this.transform.GetComponent<GUIText>().enabled = true;
		}
		else
		{
			this.transform.GetComponent<GUIText>().enabled = false;
		}
	}
}
