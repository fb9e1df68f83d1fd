using UnityEngine;

/// <summary>
/// Step that points at the altitude instrument while its message is shown; done when the message is.
/// </summary>
public class LevelStep_ShowAltitude : LevelStep
{
	public override void Start()
	{
		base.Start();
		if (!Master.RemoteControlled)
		{
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.7f, 0.8f, 90f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
		}
	}

	public override void Update()
	{
		if (MessageDone())
		{
			Accomplished = true;
			if (!Master.RemoteControlled)
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			Level.ActiveLevel.NextStep();
		}
	}
}
