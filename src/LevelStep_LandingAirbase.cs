/*
 * Completes when the aircraft has landed at a base or hangar whose AtterratoIn matches TargetName,
 * and counts the landing in PlayerPrefs.
 */
using UnityEngine;

public class LevelStep_LandingAirbase : LevelStep {
	
	public override void Start () {
		base.Start();
		Level.ActiveLevel.AllowReload = false;
		Debug.Log (TargetName);
	}
	
	public override void Update () {		
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE ||
			Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR) {
			if (Level.ActiveLevel.ActiveAircraft.AtterratoIn==TargetName) {
				Accomplished = true;
				// The LANDAIRBASE counter reads as 0 when the key is absent, so the first landing
				// stores 1.
				PlayerPrefs.SetInt("LANDAIRBASE",PlayerPrefs.GetInt("LANDAIRBASE",0)+1);
				Level.ActiveLevel.NextStep();
			}
		}
	}
}
