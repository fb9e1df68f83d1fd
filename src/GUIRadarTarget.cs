/*
 * Places a radar blip for the current target on each physics step, reading the aircraft and target
 * poses from the active StateManager. The blip's renderer is switched off first and is switched
 * back on only when a target is named and lies within range. Its local Y offset encodes the scaled
 * distance, and its Z rotation combines the bearing to the target with the two headings.
 */
using UnityEngine;

public class GUIRadarTarget : MonoBehaviour {	
	public float Factor = 50000f;
	public float Limit = 0.06f;

	void FixedUpdate(){
		if (StateManager.ActiveStateManager != null) {			
			Vector3 AircraftPos = StateManager.ActiveStateManager.AircraftPosition;
			float AircraftHeadin=StateManager.ActiveStateManager.AircraftEulerAngles.y;

			// Hiding the blip up front means a cleared target name or an out-of-range target
			// leaves no stale blip from the previous step.
			GetComponent<Renderer>().enabled=false;
			
			// Update missile lock marker position
			if (!string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName)){
				Vector3 TargetPos = StateManager.ActiveStateManager.TargetPosition;
				float TargetHeadin=StateManager.ActiveStateManager.TargetEulerAngles.y;
				
				float distance = Vector3.Distance(AircraftPos, TargetPos);
				// Limit is in radar units: with Factor 50000, 0.06 is a target 3000 world units away.
				if (distance/Factor<Limit){
					float TargetX=AircraftPos.x-TargetPos.x;
					float TargetZ=AircraftPos.z-TargetPos.z;

					// For a target due north of an aircraft heading 0, the offsets give Atan2(0,
					// -d) = 180, so this is 180 - 270 - 0 = -90.
					float AngleToTarget=Mathf.Atan2(TargetX,TargetZ)*Mathf.Rad2Deg-270-AircraftHeadin;
					float TargetBearing=AngleToTarget+90;
					
					// Continuing the example, the bearing is 0 and a target heading 0 gives a blip
					// angle of 0. The aircraft heading cancels out of the sum, so only the target
					// heading and the world-space direction remain.
					float BlipAngle=-TargetHeadin+AircraftHeadin+TargetBearing;
					
					transform.localEulerAngles = new Vector3(0,0,BlipAngle);
					transform.localPosition = new Vector3(0,distance/Factor,0);
					
					GetComponent<Renderer>().enabled=true;
				}
			}

		}
	}
}
