using UnityEngine;

/// <summary>
/// Step done when the aircraft comes within Distance of the target TargetGO.
/// </summary>
public class LevelStep_Intercept : LevelStep
{
	public override void Update()
	{
		if (Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, TargetGO.transform.position) < Distance)
		{
			Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
