/*
 * Missile weapon whose ammo is the missiles hanging as children of this object. Each Fire detaches
 * the first child and launches it, guided at the radar target when that target is in range and of
 * a type the active weapon accepts, and unguided otherwise. FireStart also zooms both cameras in
 * and resets them after 2 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AircraftMissile : AircraftWeapon
{
	///
	/// Variables
	///
	[HideInInspector] public List<MissileAGM>		missiles			= new List<MissileAGM>();


	///
	/// Messages
	///
	public override void Start() 
	{
		// 1) # ammo
		Ammo						= gameObject.transform.childCount;
	}


	///
	///	Interface
	///
	public override void FireStart()
	{
		Fire();		

		// Zoom
		Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraTouch>( ).SetTargetZoom( -1.0f );
		// Passing -1 zooms in and passing 0 in resetZoom restores the view.
		Level.ActiveLevel.InnerCockpitCamera.GetComponentInChildren<CameraCockpitTouch>( ).SetTargetZoom( -1.0f );
		
		// Set timer
		CancelInvoke( "resetZoom" );
		// Cancelling before rescheduling means rapid shots keep the zoom until 2 seconds after the
		// last one.
		Invoke( "resetZoom", 2.0f );
	}

	void resetZoom( )
	{
		Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraTouch>( ).SetTargetZoom( 0.0f );
		Level.ActiveLevel.InnerCockpitCamera.GetComponentInChildren<CameraCockpitTouch>( ).SetTargetZoom( 0.0f );
	}
	
	public override	void Fire()
	{
		if( Ammo > 0)
		{
			Level.ActiveLevel.WeaponsUsed.Add( WeaponName );
			Level.ActiveLevel.LastWeaponsUsed.Add( WeaponName );

			// The missile leaves this parent right away, so the next missile becomes child 0 and
			// Ammo stays equal to childCount.
			Transform missile = gameObject.transform.GetChild(0);
			if( RNavigator.ActiveNavigator != null )
			{
				missile.transform.parent = RNavigator.ActiveNavigator.Airs;
			}
			else
			{
				missile.transform.parent = null;
			}

			if( Level.ActiveLevel.RadarCurrentTarget != null )
			{						
				float distance = ( Level.ActiveLevel.ActiveAircraft.transform.position - Level.ActiveLevel.RadarCurrentTarget.transform.position ).magnitude;
				// Range and the Air/Ground flags are read from the level's active weapon, not from
				// this component.
				if( distance < Level.ActiveLevel.ActiveAircraftWeapon.Range )
				{
					// Enemy type
					if( Level.ActiveLevel.RadarCurrentTarget.IsAirTarget && Level.ActiveLevel.ActiveAircraftWeapon.AirEnabled ||
					   !Level.ActiveLevel.RadarCurrentTarget.IsAirTarget && Level.ActiveLevel.ActiveAircraftWeapon.GroundEnabled )
					{
						// Guided launches get aircraft speed + 10. Unguided ones get aircraft
						// speed - 20.
						missile.GetComponentInChildren<MissileAGM>( ).Launch( Level.ActiveLevel.RadarCurrentTarget.gameObject, Level.ActiveLevel.ActiveAircraft.Velocita + 10.0f );
						// Naming the missile after its instance ID gives each launched missile a
						// distinct name.
						missile.gameObject.name = missile.gameObject.GetInstanceID( ).ToString( );
					}
					else
					{
						missile.GetComponentInChildren<MissileAGM>( ).Launch( null, Level.ActiveLevel.ActiveAircraft.Velocita - 20.0f );
					}
				}
				else
				{
					missile.GetComponentInChildren<MissileAGM>( ).Launch( null, Level.ActiveLevel.ActiveAircraft.Velocita - 20.0f );
				}
			}
			else
			{
				missile.GetComponentInChildren<MissileAGM>( ).Launch( null, Level.ActiveLevel.ActiveAircraft.Velocita - 20.0f );
			}

			Ammo--;
		
			// Play sound
			GetComponent<AudioSource>( ).Play( );
		}

		// base.Fire runs even when no missile was left.
		base.Fire();
	}
	
} // class
