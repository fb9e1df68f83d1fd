/*
 * Handles the aircraft's body hitting something while playing. It skips trajectory, radar and
 * bullet triggers and names listed in IgnoreColliders, and does nothing once the aircraft has
 * exploded or already hit the ground. A slow touch (under 30) on land or deck in full,
 * non-simulation control counts as a ground collision. Anything else crashes the aircraft and
 * destroys a DestroyableElement it struck.
 */
using UnityEngine;

public class Collisione : MonoBehaviour 
{
	public string IgnoreColliders									= string.Empty;

	private void OnTriggerEnter( Collider other )
	{
		if( other.tag != "Trajectory" &&
		   other.tag != "Radar" &&
		   other.tag != "Bullet" )
		{
			if( Master.GameState == eGameState.PLAYING )
			{
				// Ignore this collider
				if( IgnoreColliders.Contains( other.name ) )
				{
					return;
				}

				if( Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ESPLOSO && Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.COLLISIONETERRA )
				{
					if( ( Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA ||
						 Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INPONTE ) && 
					   Level.ActiveLevel.ActiveAircraft.Velocita < 30.0f && 
					   Level.ActiveLevel.ControlModeFull && 
					   !Level.ActiveLevel.ControlModeSimulation )
					{
						Level.ActiveLevel.ActiveAircraft.CollisioneTerra( );
					}
					else
					{
						Level.ActiveLevel.ActiveAircraft.Collisione( other.gameObject.name );
						DestroyableElement de = other.gameObject.GetComponent<DestroyableElement>( );
						if( de != null )
						{
							// The random 0 to 0.5 delay staggers the destruction.
							de.DestroyTarget( Random.Range( 0.0f, 0.5f ) );
						}
					}
				}
			}
		}
	}
}
