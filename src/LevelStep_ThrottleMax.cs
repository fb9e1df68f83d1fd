/*
 * Points the GUI indicator at the throttle and forces the throttle slider visible in Start, then
 * checks on each Update for Potenza above 0.99. Once it gets there, it undoes both, stops the
 * message and moves the level to the next step.
 */
using UnityEngine;

/// <summary>
/// Step that completes once the throttle is at full, pointing at the throttle slider meanwhile.
/// </summary>
public class LevelStep_ThrottleMax : LevelStep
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
		// Strictly above 0.99 counts as full: 0.995 passes, but exactly 0.99 does not.
		if (Level.ActiveLevel.ActiveAircraft.Potenza > 0.99f)
		{
			Accomplished = true;
			if (!Master.RemoteControlled)
			{
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIThrottleSlider>().ForceShow = false;
			}
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop();
			Level.ActiveLevel.NextStep();
		}
	}
}
