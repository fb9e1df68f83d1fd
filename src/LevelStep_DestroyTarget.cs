/*
 * Marks the step accomplished once no navigator element has an Id equal to TargetName, then
 * advances the level or moves the radar off the vanished target.
 */
using UnityEngine;

public class LevelStep_DestroyTarget : LevelStep {
	
	
	public override void Update () {		
		if (!RNavigator.ActiveNavigator.Elements.Exists (a => a.Id == TargetName)) {
			Accomplished = true;
			if (Level.ActiveLevel.CurrentStep == this)
				Level.ActiveLevel.NextStep ();
			else if (Level.ActiveLevel.RadarCurrentWaypoint.Name == TargetName) {
				if (Level.ActiveLevel.CurrentStep != null)
					Level.ActiveLevel.SetRadarTargetByID (Level.ActiveLevel.CurrentStep.TargetName);
				else
					Level.ActiveLevel.NextRadarTarget ();
			}
		}
	
	}

}
