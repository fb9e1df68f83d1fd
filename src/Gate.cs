/*
 * Passes the current gate step when the aircraft's FuseCollider enters this gate's trigger during
 * unpaused play.
 */
using UnityEngine;

public class Gate : MonoBehaviour 
{
	private void OnTriggerEnter( Collider other )
	{
		// not playing or paused
		if( Master.GameState == eGameState.PLAYING && !Master.Paused )
		{
			if( other.name == "FuseCollider" && 
			   other.gameObject.transform.parent != null && 
			   other.gameObject.transform.parent.GetComponent<Aircraft>( ) != null )
			{
				LevelStep_Gate gate = Level.ActiveLevel.CurrentStep as LevelStep_Gate;
				if( gate != null )
				{
					// Only the step's target gate counts, so flying through any other gate does
					// nothing.
					if( this.gameObject == gate.TargetGO )
					{
						gate.Pass( );
					}
				}
			}
		}
	}
}
