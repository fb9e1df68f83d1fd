/*
 * Tutorial step that points the on-screen indicator at a control, forces GUITextureGear to stay
 * visible, and waits for the GUI message to open and then close. Update works in two phases
 * through the Displayed flag and calls NextStep once the message is gone.
 */
using UnityEngine;

public class LevelStep_SpeedDown : LevelStep
{
	public override void Start()
	{
		base.Start();
		// Indicator setup is skipped entirely when Master.RemoteControlled is true.
		if (!Master.RemoteControlled)
		{
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.95f, 0.8f, 180f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITextureGear>().ForceShow = true;
		}
	}

	public override void Update()
	{
		if (!this.Displayed)
		{
			// Displayed latches on the first frame the message is active, so the step can't end
			// before the message has been shown; if it never appears, the step never advances.
			if (Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.gameObject.activeSelf)
			{
				this.Displayed = true;
				return;
			}
		}
		else if (!Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.gameObject.activeSelf)
		{
			this.Accomplished = true;
			if (!Master.RemoteControlled)
			{
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			}
			Level.ActiveLevel.NextStep();
		}
	}
}
