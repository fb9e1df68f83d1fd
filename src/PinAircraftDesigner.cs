/*
 * Designer pin for the mission start: shows the aircraft at the pin's angle and writes a moved
 * position back into the scenario.
 */
using UnityEngine;

public class PinAircraftDesigner : PinMovable {

	public Transform aircraft;

	protected override void Start () {
		aircraft.eulerAngles = new Vector3 (0, 0, - MapPin.Angle);
	}

	private float ReformAngle( float angle ){
		if (angle < 0)
			return angle + 360;
		else
			return angle;
	}

	public override void PositionChanged ()
	{
		MngScenario scenario = ViewMaster.ActiveViewManager.GetComponent<ViewManagerBuilderBase> ().Scenario;
		// Rounded to four decimals, e.g. 12.345678 becomes 12.3457.
		scenario.MissionStartLatitude = (float)System.Math.Round (MapPin.Latitude, 4);
		scenario.MissionStartLongitude = (float)System.Math.Round (MapPin.Longitude, 4);
	}

}
