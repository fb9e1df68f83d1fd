/*
 * Catches an arresting cable when the enabled hook enters a trigger named cavo1 to cavo4 while the
 * aircraft is on deck.
 */
using UnityEngine;

public class Hook : MonoBehaviour 
{
	private void OnTriggerEnter( Collider other )
	{
		// not playing
		if( Master.GameState != eGameState.PLAYING )
		{
			return;
		}

		if( Level.ActiveLevel.ActiveAircraft.HookEnabled )
		{
			// aggancio
			if( Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INPONTE )
			{
				// Above 130 speed, or for any other trigger name, the cable is not caught.
				if( Level.ActiveLevel.ActiveAircraft.Velocita < 130 )
				{
					switch( other.name )
					{
						case "cavo1":
							// The number passed is the cable's number from its trigger name.
							Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(1);
							break;
						case "cavo2":
							Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(2);
							break;
						case "cavo3":
							Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(3);
							break;
						case "cavo4":
							Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(4);
							break;
					}
				}
			}
		}
	}
}
