using UnityEngine;

/// <summary>
/// Step that asks the player to follow the radar: done once its message has been shown and closed
/// and the aircraft heads for the radar's target (TargetName) within a few degrees.
/// </summary>
public class LevelStep_FollowRadar : LevelStep
{
	private const float MaxHeadingError = 10f;

	public override void Update()
	{
		if (!MessageDone())
			return;
		TargetTag target = Level.ActiveLevel.RadarCurrentWaypoint;
		if (target != null)
		{
			Transform aircraft = Level.ActiveLevel.ActiveAircraft.transform;
			Vector3 toTarget = target.transform.position - aircraft.position;
			Vector3 heading = aircraft.forward;
			toTarget.y = 0f;
			heading.y = 0f;
			if (Vector3.Angle(heading, toTarget) > MaxHeadingError)
				return;
		}
		Accomplished = true;
		Level.ActiveLevel.NextStep();
	}
}
