/*
 * When this object enters a collider named "RefuelTrigger" during unpaused play, and the active
 * aircraft is not already refueling, it finds an E767 on that collider or its parents and starts
 * refueling it.
 */
using UnityEngine;

public class Refuel : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		if (other.name == "RefuelTrigger"
		    && Master.GameState == eGameState.PLAYING
		    && Master.Paused == false
		    && Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.REFUELING
		    ) {
			E767 cisterna = NGUITools.FindInParents<E767>(other.gameObject);
			if (cisterna != null) {
				cisterna.StartRefueling();
			}
		}
	}
}
