/*
 * Disables level reloading and completes as soon as the aircraft state becomes AMMARATO.
 */
using UnityEngine;

public class LevelStep_LandingWater : LevelStep {
	
	public override void Start () {
		base.Start();
		Level.ActiveLevel.AllowReload = false;
	}
	
	public override void Update () {		
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.AMMARATO) {
			Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
