/*
 * Flare countermeasure with a single charge. FireStart spawns four flares fanned out by yaw at
 * -30, -15, +15 and +30 degrees from the aircraft's heading. It then raises
 * Level.ActiveLevel.Flares for 1.5 seconds and blocks refiring for 2 seconds through the armed
 * flag. The two timed callbacks are scheduled with Invoke by name, so renaming either method
 * breaks them.
 */
using UnityEngine;

public class AircraftFlares : AircraftWeapon
{	
	///
	/// Variables
	///
	bool					armed			= true;


	///
	/// Messages
	///
	public override void Start() 
	{
		// 1) # ammo
		Ammo						= 1;
	}

	
	///
	/// Interface
	/// 
	public override void FireStart()
	{
		if( Ammo > 0 && armed )
		{
			// Each flare spawns ahead of the aircraft by Velocita * deltaTime * 5, roughly five
			// frames of travel, so it does not appear inside the airframe.
			GameObject flare = ( GameObject )Object.Instantiate( Resources.Load( "Weapons/Flare" ), transform.position + ( transform.forward * Level.ActiveLevel.ActiveAircraft.Velocita * Time.deltaTime * 5), transform.rotation );
			// Rotating in world space about the up axis keeps the fan horizontal even when the
			// aircraft is banked.
			flare.transform.Rotate( Vector3.up, -15, Space.World );
			flare.GetComponentInChildren<Bullet>( ).Launch( string.Empty );
			
			flare = ( GameObject )Object.Instantiate( Resources.Load( "Weapons/Flare" ), transform.position + ( transform.forward * Level.ActiveLevel.ActiveAircraft.Velocita * Time.deltaTime * 5), transform.rotation );
			flare.transform.Rotate( Vector3.up, -30, Space.World );
			flare.GetComponentInChildren<Bullet>( ).Launch( string.Empty );
			
			flare = ( GameObject )Object.Instantiate( Resources.Load( "Weapons/Flare" ), transform.position + ( transform.forward * Level.ActiveLevel.ActiveAircraft.Velocita * Time.deltaTime * 5), transform.rotation );
			flare.transform.Rotate( Vector3.up, 15, Space.World );
			flare.GetComponentInChildren<Bullet>( ).Launch( string.Empty );
			
			flare = ( GameObject )Object.Instantiate( Resources.Load( "Weapons/Flare" ), transform.position + ( transform.forward * Level.ActiveLevel.ActiveAircraft.Velocita * Time.deltaTime * 5), transform.rotation );
			flare.transform.Rotate( Vector3.up, 30, Space.World );
			flare.GetComponentInChildren<Bullet>( ).Launch( string.Empty );

			Level.ActiveLevel.Flares = true;

			armed = false;

			// Cancelling any pending SetFlaresOff first leaves only one timer running, so the flag
			// stays up for the full 1.5 seconds from this shot.
			CancelInvoke("SetFlaresOff");
			Invoke("SetFlaresOff", 1.5f);
			// armed becomes true 0.5 seconds after the flare flag drops.
			Invoke("arm", 2.0f);

			// Play sound
			GetComponent<AudioSource>( ).Play( );
		}
	}


	void SetFlaresOff( )
	{
		Level.ActiveLevel.Flares = false;
	}
	
	void arm( )
	{
		armed = true;
	}
	
} // class
