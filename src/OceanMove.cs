/**************************************************************/
/**
This code is for counteracting the local movement
**/
/**************************************************************/
using UnityEngine;

public class OceanMove : MonoBehaviour
{
	void Update()
	{
		// Tracking stops only when paused outside a replay, so the ocean still follows during
		// replays.
		if (Master.Paused && !Master.Replay)
		{
			return;
		}
		
		// Height is kept. Only x and z follow the active aircraft.
		transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x, transform.position.y, Level.ActiveLevel.ActiveAircraft.transform.position.z);
	}
}
