/*
 * Completes when the aircraft comes within Distance of the instantiated navigator object named
 * TargetName. With a positive AltLimit, staying above it for more than three seconds ends the
 * game.
 */
using UnityEngine;
using System.Linq;

public class LevelStep_FlyTo : LevelStep {

	private float timeLeft;
	
	public override void Start ()
	{
		base.Start ();
		timeLeft = 3f;
	}
	
	public override void Update () {		
	    // This is looked up again on each Update, so nothing happens, not even the altitude check,
	    // while no instantiated element has that name.
	    TargetGO = RNavigator.ActiveNavigator.InstantiatedElements.FirstOrDefault(a=>a.name==TargetName);	
		if (TargetGO!=null)
		{
			if (Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position,TargetGO.transform.position)<Distance) {
				Accomplished = true;
				Level.ActiveLevel.NextStep ();
			}
		
			if (AltLimit>0f)
			{
				if (Level.ActiveLevel.ActiveAircraft.Altitude>AltLimit)
				{
					if (timeLeft<0f)
					{
						Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
					}
					else
						timeLeft-=Time.deltaTime;
				}
				else
				{
					timeLeft = 3f;
				}
			}
		}
	}
	
}
