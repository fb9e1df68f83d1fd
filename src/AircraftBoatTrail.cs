/*
 * Runs a four-part spray trail of particle emitters while this object overlaps a trigger collider
 * named "Ocean". Start clears and silences all four emitters, entering the Ocean trigger switches
 * them on, and staying inside it rescales their emission rates every physics step from the active
 * aircraft's speed against its stall speed. Leaving the trigger switches them off again. All four
 * fields must be assigned, because every message calls GetComponent on them directly.
 */
using UnityEngine;

public class AircraftBoatTrail : MonoBehaviour 
{
	///
	/// Variables
	///
	public GameObject			BoatTrail						= null;
	public GameObject			BoatTrail1						= null;
	public GameObject			BoatTrail2						= null;
	public GameObject			BoatTrail3						= null;		


	///
	/// Messages
	///
	public void Start()
	{
		// turn off boat trails
		BoatTrail.GetComponent<ParticleEmitter>().ClearParticles( );
		// Clearing first removes any particles left from the prefab, so the trail starts empty
		// until the ocean is touched.
		BoatTrail.GetComponent<ParticleEmitter>().emit = false;		
		BoatTrail1.GetComponent<ParticleEmitter>().ClearParticles( );
		BoatTrail1.GetComponent<ParticleEmitter>().emit = false;
		BoatTrail2.GetComponent<ParticleEmitter>().ClearParticles( );
		BoatTrail2.GetComponent<ParticleEmitter>().emit = false;
		BoatTrail3.GetComponent<ParticleEmitter>().ClearParticles( );
		BoatTrail3.GetComponent<ParticleEmitter>().emit = false;
	}


	private void OnTriggerEnter( Collider other )
	{
		// The match is on the exact object name, so a renamed water object never starts the trail.
		if( other.name == "Ocean" )
		{
			// turn on boat trails
			BoatTrail.GetComponent<ParticleEmitter>().emit = true;
			// Only the main trail is pinned at height 0.2, keeping it at the water line rather
			// than at the aircraft's height.
			BoatTrail.transform.position = new Vector3( BoatTrail.transform.position.x, 0.2f, BoatTrail.transform.position.z );
			BoatTrail1.GetComponent<ParticleEmitter>().emit = true;
			BoatTrail2.GetComponent<ParticleEmitter>().emit = true;
			BoatTrail3.GetComponent<ParticleEmitter>().emit = true;
		}
	}


	private void OnTriggerStay( Collider other )
	{
		if( other.name == "Ocean" )
		{
			// The speed factor is f = 0.1 + (1 - max(0, (StallSpeed - Velocita) / StallSpeed)),
			// which runs from 0.1 when stopped to 1.1 at or above stall speed. For example, at
			// half stall speed f = 0.6, giving min 10.8 and max 15.8 particles. At stall speed or
			// faster, f = 1.1, giving 19.8 and 24.8.
			BoatTrail.GetComponent<ParticleEmitter>().minEmission = 18 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );				
			BoatTrail.GetComponent<ParticleEmitter>().maxEmission = 5 + 18 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );
			// Below 10 speed units only the main trail keeps emitting. The three side trails are
			// switched off in the else branch.
			if( Level.ActiveLevel.ActiveAircraft.Velocita > 10.0f )
			{
				BoatTrail1.GetComponent<ParticleEmitter>().emit = true;
				BoatTrail2.GetComponent<ParticleEmitter>().emit = true;
				BoatTrail3.GetComponent<ParticleEmitter>().emit = true;
				// The side trails use a larger scale than the main trail. At f = 1.1 they emit
				// between 22 and 38 particles.
				BoatTrail1.GetComponent<ParticleEmitter>().minEmission = 20 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );	
				BoatTrail2.GetComponent<ParticleEmitter>().minEmission = 20 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );	
				BoatTrail3.GetComponent<ParticleEmitter>().minEmission = 20 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );	
				BoatTrail1.GetComponent<ParticleEmitter>().maxEmission = 5 + 30 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );
				BoatTrail2.GetComponent<ParticleEmitter>().maxEmission = 5 + 30 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );
				BoatTrail3.GetComponent<ParticleEmitter>().maxEmission = 5 + 30 * ( 0.1f + ( 1.0f - Mathf.Max(0,(Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita)/Level.ActiveLevel.ActiveAircraft.StallSpeed) ) );

			}
			else
			{
				BoatTrail1.GetComponent<ParticleEmitter>().emit = false;
				BoatTrail2.GetComponent<ParticleEmitter>().emit = false;		
				BoatTrail3.GetComponent<ParticleEmitter>().emit = false;
			}

			// The main trail's height is re-pinned on every step because the trail may follow the
			// aircraft's transform vertically.
			BoatTrail.transform.position = new Vector3( BoatTrail.transform.position.x, 0.2f, BoatTrail.transform.position.z );
		}
	}


	private void OnTriggerExit( Collider other )
	{
		if( other.name == "Ocean" )
		{
			// turn down boat trails
			BoatTrail.GetComponent<ParticleEmitter>().emit = false;
			// Emission is stopped without ClearParticles, so particles already emitted stay until
			// they expire.
			BoatTrail1.GetComponent<ParticleEmitter>().emit = false;
			BoatTrail2.GetComponent<ParticleEmitter>().emit =false;
			BoatTrail3.GetComponent<ParticleEmitter>().emit =false;
		}
	}

}
