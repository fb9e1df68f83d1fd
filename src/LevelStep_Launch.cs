/*
 * Two-phase launch tutorial. It points the indicator at the launch control while the aircraft is
 * LANCIOPRONTO, then moves it and shows a message once that state is left. It completes when the
 * flying aircraft is far enough from the carrier.
 */
using UnityEngine;

public class LevelStep_Launch : LevelStep {
	
	/// <summary>
	/// Ensures the indicator switch and the tutorial message run only on the first frame the state
	/// differs from LANCIOPRONTO.
	/// </summary>
	protected bool step1passed;
	
	public override void Start () {
		base.Start();		
		if (!Master.RemoteControlled) {		
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.5f,0.75f,180f);			
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);
		}
	}
	
	public override void Update () {					
		if (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.LANCIOPRONTO && !step1passed) {
			step1passed = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop ();
						
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.5f,0.4f,0f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(0);
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.DisplayMessage (Localization.Get("msg_tutorial1ca" ), 5f,0f);
			
			
		}
		// Requires INVOLO and a Velocita above 10, then a distance from ActiveCarrier greater than
		// Distance.
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO && Level.ActiveLevel.ActiveAircraft.Velocita>10f) {		
			if ((Level.ActiveLevel.ActiveAircraft.transform.position-Level.ActiveLevel.ActiveCarrier.transform.position).magnitude>Distance) {
				Accomplished = true;
				Level.ActiveLevel.NextStep();
			}
		}
	}
}
