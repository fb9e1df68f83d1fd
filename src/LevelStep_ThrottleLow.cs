/*
 * Shows the indicator and forces the throttle slider visible, then ends once the aircraft's
 * Potenza falls below 0.45, undoing both GUI changes, stopping the message and advancing.
 */
using UnityEngine;

public class LevelStep_ThrottleLow : LevelStep
{
	public override void Start()
	{
		base.Start();
		if (!Master.RemoteControlled)
		{
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.15f, 0.7f, -90f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIThrottleSlider>().ForceShow = true;
		}
	}

	public override void Update()
	{
		// The test is strict: a Potenza of exactly 0.45 does not complete the step, while 0.44
		// does.
		if (Level.ActiveLevel.ActiveAircraft.Potenza < 0.45f)
		{
			this.Accomplished = true;
			if (!Master.RemoteControlled)
			{
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
				// Clears the ForceShow set in Start so the slider returns to normal visibility.
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIThrottleSlider>().ForceShow = false;
			}
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop();
			Level.ActiveLevel.NextStep();
		}
	}
}
