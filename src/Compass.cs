/*
 * Each frame, turns this dial about local Y opposite the aircraft's heading, keeping X and Z.
 */
using UnityEngine;

public class Compass : MonoBehaviour {
	// Update is called once per frame
	void Update () {

		// Without an active navigator, no pole heading offset is added.
		if (RNavigator.ActiveNavigator != null)
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, RNavigator.ActiveNavigator.PoleHeading - StateManager.ActiveStateManager.AircraftEulerAngles.y, transform.localEulerAngles.z);
		else
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, -StateManager.ActiveStateManager.AircraftEulerAngles.y, transform.localEulerAngles.z);
	}
}
