/*
 * Recording step. The countdown RecoinssanceTimeLeft, seeded from Duration, runs only while the
 * aircraft is within Distance of TargetGO. Leaving range pauses recording without resetting the
 * countdown, and reaching zero completes the step.
 */
using UnityEngine;

public class LevelStep_Recoinssance : LevelStep {
	
	/// <summary>
	/// Counts down in seconds. With a Duration of 10, ten in-range seconds are needed in total,
	/// whether in one stretch or several.
	/// </summary>
	[HideInInspector] public float RecoinssanceTimeLeft;
	
	private float timeLeft;
	
	public override void Start ()
	{
		base.Start ();
		timeLeft = 3f;		
		RecoinssanceTimeLeft = Duration;
	}
	
	public override void Update () {				
		if (RecoinssanceTimeLeft<=0f) {
			Accomplished = true;
			Level.ActiveLevel.Recording = false;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITargetCamera>().enabled = false;	
			Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().AddAudioMessage("recordingcomplete");
			Level.ActiveLevel.NextStep();	
		} else if ((Level.ActiveLevel.ActiveAircraft.transform.position-TargetGO.transform.position).magnitude<Distance) {					
			Level.ActiveLevel.Recording = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITargetCamera>().enabled = true;	
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITimeRec>().enabled = true;
			RecoinssanceTimeLeft-=Time.deltaTime;
		} else {
			Level.ActiveLevel.Recording = false;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITargetCamera>().enabled = false;	
		}
		
		// Uses the same three-second grace as the fly-to step: staying above a positive AltLimit
		// that long ends the game, and any frame at or below the limit resets it.
		if (AltLimit>0f)
		{
			if (Level.ActiveLevel.ActiveAircraft.Altitude>AltLimit)
			{
				if (timeLeft<0f)
				{
					Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
				}
				else
					timeLeft-=Time.deltaTime;
			}
			else
			{
				timeLeft = 3f;
			}
		}
	}
	
}
