/*
 * Same takeoff check as the ground version, but the aircraft is readied with SetLancioPronto and
 * the distance is measured from the active carrier.
 */
using UnityEngine;

public class LevelStep_TakeOffCarrier : LevelStep
{
	public override void Start()
	{
		base.Start();
		Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATERRA;
		Level.ActiveLevel.ActiveAircraft.gameObject.GetComponent<Rigidbody>().drag = 0.1f;
		Level.ActiveLevel.ActiveAircraft.gameObject.GetComponent<Rigidbody>().angularDrag = 0.2f;
		Level.ActiveLevel.ActiveAircraft.SetLancioPronto();
	}

	public override void Update()
	{
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO)
		{
			if (Level.ActiveLevel.ActiveAircraft.Velocita > 10f)
			{
				// The carrier position is read each frame, so its own movement changes the
				// measured gap.
				if ((Level.ActiveLevel.ActiveAircraft.transform.position - Level.ActiveLevel.ActiveCarrier.transform.position).magnitude > this.Distance)
				{
					this.Accomplished = true;
					Level.ActiveLevel.NextStep();
				}
			}
		}
	}
}
