/*
 * Selectable pin whose aircraft icons stay fixed at the pin's angle.
 */
using UnityEngine;

public class PinAircraftStatic : PinSelectable {

	public Transform [] aircraft;

	protected override void Start () {
		foreach( Transform trans in aircraft )
			trans.eulerAngles = new Vector3 (0, 0, - MapPin.Angle);
	}
}
