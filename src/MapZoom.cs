/*
 * Animates the map camera toward a latitude and longitude and a new orthographic size over half a
 * second, or jumps there at once. An animated zoom stores its target, disables MapMove, sends
 * Map_StartMove and then enables this component. Update then eases the position and size each
 * frame. When the time runs out, Update snaps the size, re-enables MapMove, updates its bounds and
 * sends Map_EndMove. Camera2, when set, copies the main camera's size at every step.
 */
using UnityEngine;

public class MapZoom : MonoBehaviour {

	public GameObject Background;
	public Camera Camera2;

	// Target Coordinate
	private Vector3 coordinate = Vector3.zero;

	// Target Zoom
	private float zoomTarget = 0.6f;

	// Time of zoom
	private const float mapTransitionTime = 0.5f;

	private float timeLeft;

	private float lastTime;

	private MapMove MapMove;

	private bool reset;

	void Awake () {
		MapMove = GetComponent<MapMove>();
		// Starts disabled, so Update runs only while a zoom started by one of the animated Zoom
		// overloads is in progress.
		enabled = false;
	}

	public void ZoomAndReset(float Latitude, float Longitude) {
		// Read when the animation ends, where it clears the map manager's FirstMoved flag; the
		// current size is kept as the target.
		reset = true;
		Zoom (Latitude, Longitude, GetComponent<Camera>().orthographicSize);
	}

	public void Zoom( float Latitude, float Longitude ){
		Zoom (Latitude, Longitude, GetComponent<Camera>().orthographicSize);
	}

	public float GetZoomFactor () {
		return GetComponent<Camera>().orthographicSize;
	}

	public void Zoom( float Latitude, float Longitude, float ZoomTarget ){

		// On the world map a longitude is shifted by 360 degrees toward the side Map1 sits on,
		// e.g. with Map1 left of zero, -120 becomes 240.
		if (MapMove as MapMoveWorld != null) {
			if (MapMove.Map1.transform.position.x < 0f && Longitude < -90f) {
				Longitude += 360f;
			} else if (MapMove.Map1.transform.position.x > 0f && Longitude > 90f) {
				Longitude -= 360f;
			}
		}

		zoomTarget = ZoomTarget;

		// Pending moving after zoom
		MapMove.enabled = false;
		SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);

		// Calculating move
        coordinate = MapManager.ActiveMapManager.CalculateRelativePosition(Latitude, Longitude);

		// center of screen
		coordinate = new Vector3 (- coordinate.x + MapMove.XOffset * GetComponent<Camera>().orthographicSize * Screen.width / Screen.height / 2,
		                         - coordinate.y, 0);

		// The target is the negated map position, shifted on x by XOffset * size * width / height
		// / 2 at the current size, e.g. 0.5 * 1 * 1920 / 1080 / 2 ≈ 0.44; real time is used so the
		// half second ignores Time.timeScale.
		timeLeft = mapTransitionTime;
		lastTime = Time.realtimeSinceStartup;

		enabled = true;

	}

	public void Zoom( float ZoomTarget ){

		// Size-only zoom: it keeps the last coordinate and cancels any pending reset.
		reset = false;

		zoomTarget = ZoomTarget;

		// Pending moving after zoom
		MapMove.enabled = false;
		SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);

		timeLeft = mapTransitionTime;
		lastTime = Time.realtimeSinceStartup;
		
		enabled = true;
	}

	/// <summary>
	/// Size-only jump that also records zoomTarget and refreshes MapMove's bounds.
	/// </summary>
	public void ZoomImmediate( float ZoomTarget ){
		zoomTarget = ZoomTarget;

		GetComponent<Camera>().orthographicSize = ZoomTarget;
		
		// Camera2
		if( Camera2 != null ){
			Camera2.orthographicSize = GetComponent<Camera>().orthographicSize;
		}
		
		MapMove.UpdateBounds();
	}

	/// <summary>
	/// Jumps at once: sets both cameras' size and moves the map to the offset centre; unlike Zoom
	/// it applies no longitude wrapping and leaves zoomTarget as it was.
	/// </summary>
	public void ZoomImmediate( float Latitude, float Longitude, float ZoomTarget ){
		GetComponent<Camera>().orthographicSize = ZoomTarget;
		
		// Camera2
		if( Camera2 != null ){
			Camera2.orthographicSize = GetComponent<Camera>().orthographicSize;
		}

        coordinate = MapManager.ActiveMapManager.CalculateRelativePosition(Latitude, Longitude);

		// center of screen
		coordinate = new Vector3 (- coordinate.x + MapMove.XOffset * GetComponent<Camera>().orthographicSize * Screen.width / Screen.height / 2,
		                          - coordinate.y, 0);
		
		// The world distance from Map1 to the target is divided by Map1's scale before it is
		// passed to SetOffset.
		Vector3 distance = coordinate - MapMove.Map1.transform.position;
		MapMove.SetOffset( new Vector2 (distance.x / MapMove.Map1.transform.localScale.x,
		                                distance.y / MapMove.Map1.transform.localScale.y));
	
	}

	public void ZoomImmediate( float Latitude, float Longitude ){
		ZoomImmediate (Latitude, Longitude, GetComponent<Camera>().orthographicSize);
	}

	void Update () {
		// Counts down in real time; the progress value 1 - timeLeft / 0.5 runs from 0 to 1, e.g.
		// 0.25 s left gives 0.5, and is fed to the quartic ease-in.
		timeLeft -= Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		float alpha = Easing.EaseIn (1 - timeLeft / mapTransitionTime, EasingType.Quartic);

		// Each frame lerps from the current position and size, not from the start values, so the
		// eased steps compound toward the target.
		Vector3 distance = Vector3.Lerp (MapMove.Map1.transform.position, coordinate, alpha) - MapMove.Map1.transform.position;
		MapMove.SetOffset( new Vector2( distance.x / MapMove.Map1.transform.localScale.x,
		                                distance.y / MapMove.Map1.transform.localScale.y));

		GetComponent<Camera>().orthographicSize = Mathf.Lerp (GetComponent<Camera>().orthographicSize, zoomTarget, alpha);
		
		// Camera2
		if (Camera2 != null) {
			Camera2.orthographicSize = GetComponent<Camera> ().orthographicSize;
		}

		// Final frame: the size is set exactly to zoomTarget before the map is handed back to
		// MapMove.
		if (timeLeft < 0) {
			enabled = false;

			GetComponent<Camera>().orthographicSize = zoomTarget;

			// Camera2
			if (Camera2 != null) {
				Camera2.orthographicSize = GetComponent<Camera> ().orthographicSize;
			}

			MapMove.enabled = true;
			MapMove.UpdateBounds ();

			SendMessage ("Map_EndMove", SendMessageOptions.DontRequireReceiver);

			// Clearing FirstMoved lets code that checks it, such as PinAircraft, recentre the map
			// again.
			if( reset ){
				reset = false;
				MapManager.ActiveMapManager.FirstMoved = false;
			}
		}
	}
}
