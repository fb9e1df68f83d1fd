/*
 * Runs a narrow-angle camera only while the component is enabled, and on each physics step puts it
 * at the aircraft and aims it at the current missile target.
 */
using UnityEngine;

public class GUITargetCamera : MonoBehaviour {
	
	void OnEnable() {
		// A field of view of 6 is used by default and narrows to 2 for air targets.
		GetComponent<Camera>().fieldOfView=6;
		if (Level.ActiveLevel.CurrentMissileTarget!=null){
			TargetTag targetTag=Level.ActiveLevel.CurrentMissileTarget.GetComponentInChildren<TargetTag>();
			if (targetTag!=null && targetTag.IsAirTarget) {
				GetComponent<Camera>().fieldOfView=2;
			}
		}
		GetComponent<Camera>().enabled=true;
	}

	void OnDisable() {
		GetComponent<Camera>().enabled=false;
	}
	
	void FixedUpdate(){
		if (Level.ActiveLevel.CurrentMissileTarget!=null){
			// When no target is set, the camera keeps its last position and direction.
			transform.position=Level.ActiveLevel.ActiveAircraft.transform.position;
			GetComponent<Camera>().transform.LookAt(Level.ActiveLevel.CurrentMissileTarget.transform.position);
		}

	}	
}
