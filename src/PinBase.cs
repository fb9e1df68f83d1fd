/*
 * Base for map pins: holds the pin data, fills the title and description labels, sizes an optional
 * area marker and scales Main with the map camera's orthographic size. It also sets zoomDetailed,
 * which subclasses read to choose between detailed and compact visuals.
 */
using UnityEngine;

public class PinBase : MonoBehaviour {

	public GameObject Main;

	public GameObject Area;

	public float AreaSize;

	public GameObject Title;

	public GameObject Description;

	private MapPin mapPin;
	public MapPin MapPin {
		get{
			return mapPin;
		}
		set{
			// Labels and area are refreshed only when a different pin is assigned, and the area is
			// then drawn at 1.2 times AreaSize.
			if( value != mapPin ){
				mapPin = value;

				if( Title != null )
					Title.GetComponent<TextMesh> ().text = mapPin.Title;
				
				if( Description != null ){
					Description.GetComponent<TextMesh> ().text = mapPin.Description;
				}

				if( Area != null ){
					AreaSize = mapPin.AreaSize;
					Area.SetActive( true );

					Area.transform.localScale = new Vector3 (AreaSize * 1.2f, AreaSize * 1.2f, 1);
				}
			}
		}
	}

	public float ZoomDetailLimit = 0.35f;
	protected bool zoomDetailed;

	protected virtual void Awake () {

		if( Area != null ){
			// An AreaSize of 0 set in the Inspector hides the area.
			if (AreaSize == 0) {
				Area.SetActive (false);
			} else {
				Area.transform.localScale = new Vector3 (AreaSize, AreaSize, 1);
			}
		}

		// Scaling by orthographic size keeps the pin the same size on screen at any zoom.
		Main.transform.localScale = new Vector3 (MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize,
		                                             MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize, 1);

		// The pin is detailed at sizes up to ZoomDetailLimit: 0.35 is detailed, 0.36 is not.
		if (MapManager.ActiveMapManager.GetComponent<Camera> ().orthographicSize > ZoomDetailLimit) {
			zoomDetailed = false;
		} else {
			zoomDetailed = true;
		}
	}

	protected virtual void Start() {
			Main.transform.eulerAngles = new Vector3 (0, 0, - MapPin.Angle);
	}
	
	protected virtual void Update () {

		Main.transform.localScale = new Vector3 (MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize,
		                                         MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize, 1);

		if (MapManager.ActiveMapManager.GetComponent<Camera> ().orthographicSize > ZoomDetailLimit) {
			zoomDetailed = false;
		} else {
			zoomDetailed = true;
		}
	}
}
