/*
 * Waits for the aircraft to touch the ground, then requires it to keep speed of at least 50 and
 * climb back above Distance in height.
 */
using UnityEngine;

public class LevelStep_TouchAndGo : LevelStep
{
	public override void Update()
	{
		if (this.touched)
		{
			// Checked every frame after touchdown, so any dip below 50 calls GameOver.
			if (Level.ActiveLevel.ActiveAircraft.Velocita < 50f)
			{
				Level.ActiveLevel.GameOver(Localization.Get("msg_speedfailed"));
			}
			if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO)
			{
				// Compares world height y with Distance, read through the level's CurrentStep.
				if (Level.ActiveLevel.ActiveAircraft.transform.position.y > Level.ActiveLevel.CurrentStep.Distance)
				{
					this.Accomplished = true;
					Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().AddAudioOkMessage();
					Level.ActiveLevel.NextStep();
				}
			}
		}
		else if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
		{
			this.touched = true;
		}
	}

	/// <summary>
	/// Set on the first grounded frame and never cleared.
	/// </summary>
	private bool touched;
}
