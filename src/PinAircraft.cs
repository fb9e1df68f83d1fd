/*
 * Map pin that follows the player's aircraft. Each frame it takes position and heading from the
 * active navigator, places itself on the map and turns the aircraft icons and the compass. A
 * coroutine refreshes the heading text every half second.
 */
using UnityEngine;
using System.Collections;

public class PinAircraft : PinSelectable {

	public Transform [] aircraft;

	public Transform compassText;

	public Transform compass;

	protected override void Start () {
		foreach( Transform trans in aircraft )
			trans.eulerAngles = new Vector3 (0, 0, - MapPin.Angle);
		StartCoroutine (updateValue ());
	}

	protected override void Update () {
		base.Update ();

		MapPin.Latitude = RNavigator.ActiveNavigator.CurrentLatitude;
		MapPin.Longitude = RNavigator.ActiveNavigator.CurrentLongitude;
		// Angle is the aircraft's yaw minus the navigator's PoleHeading.
		MapPin.Angle = -(RNavigator.ActiveNavigator.PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);

		transform.position = MapManager.ActiveMapManager.CalculatePosition (MapPin.Latitude, MapPin.Longitude);

		if( !RNavigator.ActiveNavigator.Polar ){
			compass.eulerAngles = Vector3.zero;
			foreach( Transform trans in aircraft )
				trans.eulerAngles = new Vector3 (0, 0, - MapPin.Angle);
		}else{
			// In polar mode the compass turns with longitude, and the icons turn by Longitude
			// minus Angle.
			compass.eulerAngles = new Vector3 (0, 0, MapPin.Longitude);
			foreach( Transform trans in aircraft )
				trans.eulerAngles = new Vector3 (0, 0, - (-MapPin.Longitude + MapPin.Angle));
		}

		// Until FirstMoved is set, the map recentres on the aircraft every frame.
		if (!MapManager.ActiveMapManager.FirstMoved) {
			MapManager.ActiveMapManager.ZoomImmediate(MapPin.Latitude, MapPin.Longitude);
		}
	}
	
	IEnumerator updateValue(){
		while (true) {
			compassText.GetComponent<TextMesh>().text = string.Format( "{0:000}",ReformAngle(MapPin.Angle));
			yield return new WaitForSeconds (0.5f);
		}
	}

	private float ReformAngle( float angle ){
		// Only one 360 is added: -45 becomes 315 and is shown as "315".
		if (angle < 0)
			return angle + 360;
		else
			return angle;
	}

}
