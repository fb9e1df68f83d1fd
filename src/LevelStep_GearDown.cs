/*
 * Tutorial step that, for a locally controlled aircraft, highlights the gear control with the
 * indicator and waits for the landing gear to finish lowering.
 */
using UnityEngine;

public class LevelStep_GearDown : LevelStep {
	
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
		
		if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.TODOWN) {			
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
		}
		if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.DOWN) {
			Accomplished = true;
			// Only the GUI hiding is guarded like Start; the GUIMessage is stopped and the level
			// advanced whether or not the aircraft is remote controlled.
			if (!Master.RemoteControlled) {
				Level.ActiveLevel.Gui.GetComponentInChildren<GUITextureGear>().ForceShow = false;
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			}
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop ();
			Level.ActiveLevel.NextStep();
		}
	}	
	
}
