/*
 * While playing, eases this marker each frame toward where the aircraft's direction of travel
 * appears in the cockpit view.
 */
using UnityEngine;

public class hudfpm : MonoBehaviour {
	void Update () {
		if (Master.GameState == eGameState.PLAYING) {
			Vector3 view = Level.ActiveLevel.CockpitCamera.GetComponent<Camera>().WorldToViewportPoint (Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.Velocity.normalized * 30000);
			// Maps cockpit viewport to the parent camera's rect: x 0.5, rect x 0.25, width 0.5
			// gives 0.5.
			Vector3 local = new Vector3 ((view.x - transform.parent.GetComponent<Camera>().rect.x) / transform.parent.GetComponent<Camera>().rect.width, (view.y - transform.parent.GetComponent<Camera>().rect.y) / transform.parent.GetComponent<Camera>().rect.height, 1);

			transform.position = Vector3.Lerp (transform.position, transform.parent.GetComponent<Camera>().ViewportToWorldPoint (local), Time.deltaTime * 5);
		}
	}
}
