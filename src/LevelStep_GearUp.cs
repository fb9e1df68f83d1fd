/*
 * Mirrors the gear-down step: it highlights the gear control for a locally controlled aircraft and
 * completes once the landing gear reports UP.
 */
using UnityEngine;

public class LevelStep_GearUp : LevelStep {
	
	public override void Start () {
		base.Start();
		if (!Master.RemoteControlled) {	
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);		
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.8f,0.9f,90f);	
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITextureGear>().ForceShow = true;
		}
	}
	
	public override void Update () {		
		// Hides the indicator while retraction is in progress (TOUP), so the arrow disappears
		// before the step completes.
		if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.TOUP) {			
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
		}
		// Completion also stops any running GUI message before advancing the level.
		if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.UP) {
			Accomplished = true;
			if (!Master.RemoteControlled) {
				Level.ActiveLevel.Gui.GetComponentInChildren<GUITextureGear>().ForceShow = false;
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			}
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop ();
			Level.ActiveLevel.NextStep();
		}
	}	
	
}
