/*
 * Completes once the aircraft is in the ATTERRATOHANGAR state and its AtterratoIn equals the name
 * of TargetGO; reloading is disabled from Start.
 */
using UnityEngine;

public class LevelStep_LandingHangar : LevelStep {
	
	public override void Start () {
		base.Start();
		Level.ActiveLevel.AllowReload = false;
	}
	
	public override void Update () {
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR && Level.ActiveLevel.ActiveAircraft.AtterratoIn==TargetGO.name) {
			Accomplished = true;
			Level.ActiveLevel.NextStep();	
		}
	}
}
