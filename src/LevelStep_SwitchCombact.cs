/*
 * Step that shows the indicator and finishes as soon as the level reports CombactMode, hiding the
 * indicator, stopping the GUI message and advancing.
 */
using UnityEngine;

public class LevelStep_SwitchCombact : LevelStep
{
	public override void Start()
	{
		base.Start();
		if (!Master.RemoteControlled)
		{
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(2);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.5f, 0.85f, 180f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
		}
	}

	public override void Update()
	{
		// Polled every frame, so if CombactMode is already set when the step starts, it completes
		// on the first Update.
		if (Level.ActiveLevel.CombactMode)
		{
			this.Accomplished = true;
			if (!Master.RemoteControlled)
			{
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			}
			// The message is stopped even when remote controlled, unlike the indicator.
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop();
			Level.ActiveLevel.NextStep();
		}
	}
}
