/*
 * Reacts to the aircraft's FuseCollider entering this trigger during unpaused play, outside
 * refuelling, when the current level step is an intercept step.
 */
using UnityEngine;

public class Intercept : MonoBehaviour 
{
	private void OnTriggerEnter( Collider other )
	{
		// not playing or paused
		if( Master.GameState == eGameState.PLAYING && !Master.Paused )
		{
			if( other.name == "FuseCollider" && 
			   other.gameObject.transform.parent != null && 
			   other.gameObject.transform.parent.GetComponent<Aircraft>( )!= null &&
			   Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.REFUELING )
			{
				LevelStep_Intercept intercept = Level.ActiveLevel.CurrentStep as LevelStep_Intercept;
				if( intercept != null )
				{

				}
			}
		}
	}
}
