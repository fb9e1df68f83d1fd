/*
 * Tutorial step that, for a locally controlled aircraft, points the GUI indicator at the flaps
 * control and forces the gear widget to show. It completes once Flaps passes 35, then hides both
 * and advances the level.
 */
using UnityEngine;

public class LevelStep_FlapsDown : LevelStep {
	
	public override void Start () {
		base.Start ();
		if (!Master.RemoteControlled) {		
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);		
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.9f,0.5f,90f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITextureGear>().ForceShow = true;
		}
	}
	
	public override void Update () {		
		// The step stays open on every Update while Flaps is 35 or lower, so exactly 35 does not
		// count.
		if (Level.ActiveLevel.ActiveAircraft.Flaps > 35f) {
			Accomplished = true;
			if (!Master.RemoteControlled) {
				Level.ActiveLevel.Gui.GetComponentInChildren<GUITextureGear>().ForceShow = false;
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			}
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop ();
			Level.ActiveLevel.NextStep ();
		}
	}
	
}
