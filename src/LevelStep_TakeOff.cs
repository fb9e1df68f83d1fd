/*
 * Start places the active aircraft on the ground at StartPosition, facing StartAngle, with zero
 * speed and fixed drag values. Update completes the step once the aircraft is flying, faster than
 * 10 and farther than Distance from StartPosition.
 */
using UnityEngine;

public class LevelStep_TakeOff : LevelStep
{
	public override void Start()
	{
		base.Start();
		Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATERRA;
		Level.ActiveLevel.ActiveAircraft.gameObject.GetComponent<Rigidbody>().drag = 0.1f;
		Level.ActiveLevel.ActiveAircraft.gameObject.GetComponent<Rigidbody>().angularDrag = 0.2f;
		Level.ActiveLevel.ActiveAircraft.SetPosition(this.StartPosition);
		Level.ActiveLevel.ActiveAircraft.Velocita = 0f;
		Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(0f, this.StartAngle, 0f);
	}

	public override void Update()
	{
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO)
		{
			if (Level.ActiveLevel.ActiveAircraft.Velocita > 10f)
			{
				// The distance is 3D, so climbing counts: with Distance 100 and an offset of (60,
				// 0, 80) the magnitude is exactly 100, which is not greater, so the step keeps
				// waiting.
				if ((Level.ActiveLevel.ActiveAircraft.transform.position - this.StartPosition).magnitude > this.Distance)
				{
					this.Accomplished = true;
					Level.ActiveLevel.NextStep();
				}
			}
		}
	}

	/// <summary>
	/// Yaw in degrees, applied as the Y component of eulerAngles.
	/// </summary>
	public float StartAngle;

	public Vector3 StartPosition = Vector3.zero;
}
