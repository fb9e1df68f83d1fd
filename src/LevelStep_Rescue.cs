/*
 * Completes once TargetGO no longer has any Soldier component among its children.
 */
using UnityEngine;

public class LevelStep_Rescue : LevelStep {
	
	public override void Update () {	
		if (TargetGO.GetComponentInChildren<Soldier>()==null) {
			Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
		
	}
}
