/*
 * Readies the aircraft on the carrier exactly like the carrier takeoff step, but completes only
 * after the GUI message has been shown and then closed, without checking flight state.
 */
using UnityEngine;

public class LevelStep_TakeOffCarrierSetup : LevelStep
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
		// Same two-phase wait as the speed step: first see the message active, then wait for it to
		// close.
		if (!this.Displayed)
		{
			if (Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.gameObject.activeSelf)
			{
				this.Displayed = true;
				return;
			}
		}
		else if (!Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.gameObject.activeSelf)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
