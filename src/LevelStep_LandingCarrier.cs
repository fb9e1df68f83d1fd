/*
 * Disables level reloading, then completes once the aircraft state is APPONTATO, adding one to the
 * LANDCARRIER count stored in PlayerPrefs.
 */
using UnityEngine;

public class LevelStep_LandingCarrier : LevelStep {
	
	public override void Start () {
		base.Start();
		Level.ActiveLevel.AllowReload = false;
	}
	
	public override void Update () {		
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.APPONTATO) {
			Accomplished = true;
			PlayerPrefs.SetInt("LANDCARRIER",PlayerPrefs.GetInt("LANDCARRIER",0)+1);
			Level.ActiveLevel.NextStep();
		}
	}
}
