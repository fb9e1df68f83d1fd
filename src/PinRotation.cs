/*
 * Lets the user turn the mission start heading by dragging around a pin, by touch or by mouse. A
 * press inside a ring around the pin starts a drag and freezes map panning. Moving the pointer
 * sets the angle and rotates this transform and the linked one. Release unfreezes the map and
 * stores the angle in the scenario.
 */
using UnityEngine;

public class PinRotation : MonoBehaviour {

	[SerializeField]
	private Transform linkedTransf;

	protected float angle;
	/// <summary>
	/// -1 while idle, 0 while a drag is active.
	/// </summary>
	protected int mousedown = -1;

	protected Vector3 screenPos = Vector3.zero;

	void Start() {
		MngScenario scenario = ViewMaster.ActiveViewManager.GetComponent<ViewManagerBuilderBase> ().Scenario;
		angle = scenario.MissionStartAngle;
		transform.localEulerAngles = new Vector3 (0, 0, - angle);
	}

	void Update() {

		// Pin centre in screen pixels, used for both the ring test and the angle.
		screenPos = MapManager.ActiveMapManager.GetComponent<Camera> ().WorldToScreenPoint (transform.position);

		if (!Master.InputKeyboard) {

			if (Input.touches.Length == 1) {

				// Mouse down
				if (Input.touches [0].phase == TouchPhase.Began) {
					float dis = Vector3.Distance (screenPos, Input.touches [0].position);
					// Only presses 5% to 10% of the screen width from the pin start a drag, e.g.
					// 96 to 192 pixels on a 1920-wide screen.
					if (dis < Screen.width * .1f && dis > Screen.width * .05f) {
						mousedown = 0;
						MapManager.ActiveMapManager.MapMove.Frozen = true;
					}	
				}
				
				// Mouse move
				if (Input.touches [0].phase == TouchPhase.Moved && mousedown == 0) {
					// Clockwise degrees from up: a touch straight above the pin gives 0, one to
					// its right gives 90.
					angle = -Mathf.Atan2 (Input.touches [0].position.y - screenPos.y, Input.touches [0].position.x - screenPos.x) * 180 / Mathf.PI + 90;
					transform.localEulerAngles = new Vector3 (0, 0, - angle);
					linkedTransf.localEulerAngles = transform.localEulerAngles;
				}

				// Mouse up
				if (Input.touches [0].phase == TouchPhase.Ended) {
					mousedown = -1;
					MapManager.ActiveMapManager.MapMove.Frozen = false;
					
					MngScenario scenario = ViewMaster.ActiveViewManager.GetComponent<ViewManagerBuilderBase> ().Scenario;
					scenario.MissionStartAngle = angle;
				} 

			}

		} else {

			// Mouse down
			if (mousedown == -1) {
				
				if (Input.GetMouseButtonDown (0)) {
					float dis2 = Vector3.Distance (screenPos, Input.mousePosition);
					if (dis2 < Screen.width * .1f && dis2 > Screen.width * .05f) {
						MapManager.ActiveMapManager.MapMove.Frozen = true;
						mousedown = 0;
					}	
				}
				
			}

			else {

				// Mouse up
				if (Input.GetMouseButtonUp (0)) {
					// Handled before the move step below, so the release frame leaves the angle
					// unchanged.
					MapManager.ActiveMapManager.MapMove.Frozen = false;
					mousedown = -1;
					
					MngScenario scenario = ViewMaster.ActiveViewManager.GetComponent<ViewManagerBuilderBase> ().Scenario;
					scenario.MissionStartAngle = angle;
					
				}
				
				// Mouse move
				if (mousedown == 0) {
					angle = -Mathf.Atan2 (Input.mousePosition.y - screenPos.y, Input.mousePosition.x - screenPos.x) * 180 / Mathf.PI + 90;
					transform.localEulerAngles = new Vector3 (0, 0, - angle);
					linkedTransf.localEulerAngles = transform.localEulerAngles;
				}
				
			}
		}

	}
}
