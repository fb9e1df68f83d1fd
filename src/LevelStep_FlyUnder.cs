/*
 * Waits six seconds after Start, then passes if the aircraft's Altitude is below AltLimit and
 * otherwise ends the game with the radar-failure message.
 */
using UnityEngine;

public class LevelStep_FlyUnder : LevelStep {
	
	private float timeLeft;
	
	public override void Start ()
	{
		base.Start ();
		timeLeft = 6f;
	}
	
	public override void Update () {		
	    if (timeLeft<0f)
		{
			 if (Level.ActiveLevel.ActiveAircraft.Altitude<AltLimit) {
				Accomplished = true;
				Level.ActiveLevel.NextStep ();
			}
			else
			{
				Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
			}
			
		}
		else
		{
			timeLeft-=Time.deltaTime;
		}
	}
	
}
