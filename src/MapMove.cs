/*
 * Pans and zooms a map object under an orthographic camera from touch or mouse input, and keeps
 * the map's geographic center and visible corner coordinates current. Each frame Update reads
 * either touches or the mouse, depending on Master.InputKeyboard, into a per-frame screen-fraction
 * delta and a camera size. The delta is applied directly while dragging or decays as inertia
 * afterwards, and SetOffset then moves and clamps Map1 and calls UpdateBounds. UpdateBounds maps
 * Map1's position through a Mercator world-pixel grid back to degrees. Events go out as
 * SendMessage calls on this GameObject, with points over NGUI colliders filtered out by checkNGui.
 */
using UnityEngine;

public class MapMove : MonoBehaviour
{
	#region Inspector
	
    /// <summary>
    /// The object that is moved; its localScale converts screen-fraction steps into its movement
    /// and its world position into pixels.
    /// </summary>
    public GameObject Map1;

    public Camera NGuiCamera;

    [HideInInspector]
    public bool Frozen = false;

    public Camera Camera2;

    /// <summary>
    /// Screen-width fraction that widens the right-hand pan limit in SetOffset and shrinks the
    /// width term in Awake's non-fixed-height size limit.
    /// </summary>
    public float XOffset = 0f;

    public bool Polar = true;
    
    [HideInInspector]
    public Vector2 CurrentPosition = Vector2.zero;
    [HideInInspector]
    public Vector2 CurrentImagePosition = Vector2.zero;
    [HideInInspector]
    public Vector2 CurrentBoundP1 = Vector2.zero;
    [HideInInspector]
    public Vector2 CurrentBoundP2 = Vector2.zero;

    /// <summary>
    /// Longitude in x and latitude in y of the point at the view center while Map1 sits at the
    /// origin; MapImageCenterStart is its world-pixel form, recomputed in Awake and
    /// SetMapCenterStart.
    /// </summary>
    public Vector2 MapCenterStart = Vector2.zero;
    public Vector2 MapImageCenterStart = Vector2.zero;

    public bool FixedHeight = true;
    public float MapWidth  = 360f;
    public float MapHeight  = 180f;
    public float MinCameraSize  = 0.025f;
    public float MaxCameraSize  = 1f;
    /// <summary>
    /// Number of world pixels that a Map1 displacement of one localScale covers in UpdateBounds.
    /// </summary>
    public int MapSizePixelsX  = 512;
    public int MapSizePixelsY  = 512;
    /// <summary>
    /// Size of the whole Mercator world image; the width spans 360° of longitude and also sets the
    /// vertical scale, with latitude 0 at half the height.
    /// </summary>
    public int WorldWidthPixels = 16384;
    public int WorldHeightPixels = 10752;

    #endregion

    #region Values

    /// <summary>
    /// Upper zoom limit actually applied, derived from MaxCameraSize in Awake.
    /// </summary>
    protected float maxCameraSize = 1f;

    /// <summary>
    /// Pan step in screen fractions (0..1 per axis) for the current frame; kept after a drag ends
    /// so it can decay as inertia.
    /// </summary>
    protected Vector2 deltaPos = Vector2.zero;
    protected Vector2 lastPos = Vector2.zero;

    protected float lastTime;
    /// <summary>
    /// -1 when no button is held, 0 while the left button pans, 1 while the right button zooms.
    /// </summary>
    protected int mousedown = -1;
    protected bool dragging = false;
    /// <summary>
    /// Zoom focus relative to the screen center, each axis in -0.5..0.5.
    /// </summary>
    protected Vector2 touchCenter = Vector2.zero;

    /// <summary>
    /// Full-screen rect taken once in Awake; mouse presses outside it are ignored.
    /// </summary>
    protected Rect rectBoundingBox;
    /// <summary>
    /// Finger spread in screen fractions at the previous pinch frame.
    /// </summary>
    protected float lastDistance;
    /// <summary>
    /// Summed one-finger movement in screen fractions; a touch ending below 0.03 counts as a tap.
    /// </summary>
    private float totalDragDifference;
	private bool beganOccur = false;
	private bool beganTwoOccur = false;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        if (FixedHeight)
        {
            maxCameraSize = MaxCameraSize;
        }
        else
        {
            // Example: MaxCameraSize 1 on a 1920×1080 screen with XOffset 0 gives 1080 / 1920 =
            // 0.5625.
            maxCameraSize = MaxCameraSize * Screen.height / (Screen.width * (1f - XOffset));
        }

        MapImageCenterStart = new Vector2( CalculatePixelFromLongitude(MapCenterStart.x), CalculatePixelFromLatitude(MapCenterStart.y) );

        rectBoundingBox = new Rect(0, 0, Screen.width, Screen.height);
    }

    /// <summary>
    /// Arguments come as latitude then longitude, but the vector stores longitude in x and latitude
    /// in y like MapCenterStart; current bounds reflect the new center from the next UpdateBounds
    /// call.
    /// </summary>
    public void SetMapCenterStart(float Latitude, float Longitude)
    {
        MapCenterStart = new Vector2(Longitude, Latitude);
        MapImageCenterStart = new Vector2( CalculatePixelFromLongitude(Longitude), CalculatePixelFromLatitude(Latitude) );
    }

    private void OnEnable()
    {
        mousedown = -1;
        dragging = false;
        // Resetting lastTime keeps the inertia decay from counting the time the component was
        // disabled.
        lastTime = Time.realtimeSinceStartup;

        UpdateBounds();
    }

    protected virtual void Update()
    {
        if (!Master.InputKeyboard)
        {
            // With no fingers down all gesture state resets; this is also where a one-finger drag
            // ends, so inertia starts on the frame after the last lift.
            if (Input.touches.Length <= 0)
            {
				totalDragDifference = 0;
                dragging = false;
				beganOccur = false;
				beganTwoOccur = false;
            }

            if (Input.touches.Length == 1)
            {
				beganTwoOccur = false;

                if (Input.touches[0].phase == TouchPhase.Began)
				{
					totalDragDifference = 0;
	                deltaPos = Vector2.zero;
                    // Positions are stored as screen fractions so deltas do not depend on
                    // resolution.
                    lastPos = new Vector2(Input.touches[0].position.x / Screen.width, Input.touches[0].position.y / Screen.height);
                    
                    if (!checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
                    {
						beganOccur = true;
                        SendMessage("MapTouchDown", new Vector2(Input.touches[0].position.x, Input.touches[0].position.y), SendMessageOptions.DontRequireReceiver);
                    }
                }
                    
                // one finger pan
                if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    if (!checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
                    {
                        SendMessage("MapTouchMove", new Vector2(Input.touches[0].position.x, Input.touches[0].position.y), SendMessageOptions.DontRequireReceiver);

                        if (!Frozen)
                        {
                            dragging = true;

                            deltaPos = new Vector2(Input.touches[0].position.x / Screen.width, Input.touches[0].position.y / Screen.height) - lastPos;
                            lastPos = new Vector2(Input.touches[0].position.x / Screen.width, Input.touches[0].position.y / Screen.height);

                            totalDragDifference += deltaPos.magnitude;
                        }
                    }
                }

                if (Input.touches[0].phase == TouchPhase.Ended)
				{
					beganOccur = false;

					// Only a touch that moved less than 0.03 screen fractions in total reports
					// MapTouchUp, so drags are not reported as taps.
					if (totalDragDifference < 0.03f)
                    {
                        if (!checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
                        {
                            SendMessage("MapTouchUp", new Vector2(Input.touches[0].position.x, Input.touches[0].position.y), SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }

            }
                
            if (Input.touches.Length == 2)
            {
				// Forcing the total above the tap threshold keeps the finger left after a pinch
				// from ending as a tap, since the total is reset only by a new Began or by lifting
				// all fingers.
				totalDragDifference = 1;

                // check for zoom
                if (Input.touches[1].phase == TouchPhase.Began)
                {
                    if (!checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
                    {
                        if (!checkNGui(Input.touches[1].position.x, Input.touches[1].position.y))
                        {
                            // This spread is the reference for the zoom ratio on the following
                            // frames.
                            lastDistance = Vector2.Distance(new Vector2(Input.touches[0].position.x / Screen.width, Input.touches[0].position.y / Screen.height),
                                                            new Vector2(Input.touches[1].position.x / Screen.width, Input.touches[1].position.y / Screen.height));

                            beganTwoOccur = true;
                        }
                    }
                }

                // Only a pinch whose spread was taken above pans and zooms.
                if (beganTwoOccur && (Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved))
                {
                    dragging = true;
                    // The pan is the average of both fingers' per-frame movement.
                    deltaPos = (new Vector2(Input.touches[0].deltaPosition.x / Screen.width, Input.touches[0].deltaPosition.y / Screen.height) +
                            new Vector2(Input.touches[1].deltaPosition.x / Screen.width, Input.touches[1].deltaPosition.y / Screen.height)) / 2;

                    float newDistance = Vector2.Distance(new Vector2(Input.touches[0].position.x / Screen.width, Input.touches[0].position.y / Screen.height),
                                                            new Vector2(Input.touches[1].position.x / Screen.width, Input.touches[1].position.y / Screen.height));
                    touchCenter = new Vector2( (Input.touches[0].position.x + Input.touches[1].position.x) / 2f / Screen.width - 0.5f, (Input.touches[0].position.y + Input.touches[1].position.y) / 2f / Screen.height - 0.5f );

                    // Camera size scales inversely with spread: size 0.5 with the spread growing
                    // from 0.2 to 0.4 gives 0.5 / 2 = 0.25, then clamped to
                    // MinCameraSize..maxCameraSize.
                    float newCamSize = Mathf.Clamp( GetComponent<Camera>().orthographicSize / (newDistance / lastDistance), MinCameraSize, maxCameraSize );
                    float sizeChange = (newCamSize - GetComponent<Camera>().orthographicSize) / newCamSize;
                    // sizeChange is relative to the new size; in that example it is (0.25 - 0.5) /
                    // 0.25 = -1, so a pinch centered 0.2 right of center adds -0.2 to deltaPos.x.
                    deltaPos += new Vector2(touchCenter.x * sizeChange, touchCenter.y * sizeChange);

                    GetComponent<Camera>().orthographicSize = newCamSize;

                    if (Camera2 != null)
                    {
                        // Camera2 and the active ViewManagerBase's ActualZoom are kept at this
                        // camera's size.
                        Camera2.orthographicSize = GetComponent<Camera>().orthographicSize;
                    }

                    if (ViewMaster.ActiveViewManager != null)
                    {
                        ViewMaster.ActiveViewManager.GetComponent<ViewManagerBase>().ActualZoom = GetComponent<Camera>().orthographicSize;
                    }

					UpdateBounds();

                    // Storing the spread makes each frame's ratio incremental rather than relative
                    // to where the pinch began.
                    lastDistance = newDistance;

                    SendMessage("MapTouchZoom", SendMessageOptions.DontRequireReceiver);
                }

                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[1].phase == TouchPhase.Ended)
                {
                    // The finger that stays pans on from where it is now.
                    Touch stays = Input.touches[0].phase == TouchPhase.Ended ? Input.touches[1] : Input.touches[0];
                    // Without this, the next one-finger Moved would measure its delta from the
                    // position stored before the pinch and jump.
                    lastPos = new Vector2(stays.position.x / Screen.width, stays.position.y / Screen.height);
                    if ( beganTwoOccur == true )
                    {
                        // A pinch leaves no inertia: deltaPos is zeroed as soon as a finger lifts.
                        SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
                        deltaPos = Vector2.zero;
                    }
                }
            }

            Vector2 newOffset = Vector2.zero;

            if (dragging)
            {
				// Map_StartMove is sent on every frame that dragging is set, not only the first.
				SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);
                // The horizontal step is scaled by screen aspect and divided by Map1's x scale,
                // which SetOffset multiplies back; the vertical step by 0.75; both by the camera
                // size, so a drag moves the map less when zoomed in.
                newOffset += new Vector2(deltaPos.x * Screen.width / Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y * 0.75f) * GetComponent<Camera>().orthographicSize;
            }

            else if (deltaPos.magnitude > 0.01f)
            {
                // Inertia: Lerp toward zero by the real time since the last frame, clamped to 1,
                // so a step of 0.1 over a 0.02 s frame becomes 0.098; below magnitude 0.01 the
                // next branch stops it and sends Map_EndMove.
                deltaPos = Vector2.Lerp(deltaPos, Vector2.zero, Time.realtimeSinceStartup - lastTime);
                newOffset += new Vector2(deltaPos.x * Screen.width / Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y * 0.75f) * GetComponent<Camera>().orthographicSize;
            }

            else if (deltaPos != Vector2.zero)
            {
				SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
                deltaPos = Vector2.zero;
            }

            // Called every frame, even with a zero offset, so the position clamp in SetOffset
            // follows zoom changes.
            SetOffset(newOffset);

        }


        else
        {
            // Mouse mode: the left button pans, the right button zooms by horizontal movement
            // around the point where it was pressed.
            if (mousedown == -1)
            {
                if (Input.GetMouseButtonDown(0) && rectBoundingBox.Contains(Input.mousePosition))
                {
                    {
                        if (!checkNGui(Input.mousePosition.x, Input.mousePosition.y))
                        {

                        lastPos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
                        mousedown = 0;

                        SendMessage("MapTouchDown", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }

                if (Input.GetMouseButtonDown(1) && rectBoundingBox.Contains(Input.mousePosition))
                {
                    {
                        if (!checkNGui(Input.mousePosition.x, Input.mousePosition.y))
                        {
                            touchCenter = new Vector2( Input.mousePosition.x / Screen.width - 0.5f, Input.mousePosition.y / Screen.height - 0.5f );
                            // dragging is set at once so the zoom's deltaPos shift is applied from
                            // the first frame.
                            dragging = true;

                            lastPos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
                            mousedown = 1;
                        }
                    }
                }
            }

            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    mousedown = -1;
                    // Unlike touch, MapTouchUp is sent on every left-button release, however far
                    // the mouse moved.
                    SendMessage("MapTouchUp", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);

                    if (dragging)
                    {
                        dragging = false;
                        // A fast release keeps deltaPos so the map coasts; a slow one stops at
                        // once.
                        if (deltaPos.magnitude < 0.01f)
                        {
                            SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
                            deltaPos = Vector2.zero;
                        }
                    }
                }

                if (Input.GetMouseButtonUp(1))
                {
                    mousedown = -1;
                    if (dragging)
                    {
                        dragging = false;
                        deltaPos = Vector2.zero;
                    }

                    SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
                }

                if (mousedown == 0)
                {
                    SendMessage("MapTouchMove", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);

                    if (!Frozen)
                    {
                        // This is the movement since the previous frame, as lastPos is refreshed
                        // at the end of every held frame.
                        deltaPos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height) - lastPos;
                        if (deltaPos.magnitude > 0f)
                        {
                            dragging = true;
                        }
                    }
                }
                else if (mousedown == 1)
                {

                    // Moving the mouse right by a fraction d of the screen width shrinks the size
                    // by d: from 0.5, a move from x 0.5 to 0.6 gives 0.4, and sizeChange (0.4 -
                    // 0.5) / 0.4 = -0.25 scales touchCenter into deltaPos.
                    float newCamSize = Mathf.Clamp( GetComponent<Camera>().orthographicSize + (lastPos.x - Input.mousePosition.x / Screen.width), MinCameraSize, maxCameraSize );
                    float sizeChange = (newCamSize - GetComponent<Camera>().orthographicSize) / newCamSize;
                    deltaPos = new Vector2(touchCenter.x * sizeChange, touchCenter.y * sizeChange);

                    GetComponent<Camera>().orthographicSize = newCamSize;

                    if (Camera2 != null)
                    {
                        Camera2.orthographicSize = GetComponent<Camera>().orthographicSize;
                    }

                    if (ViewMaster.ActiveViewManager != null)
                    {
                        ViewMaster.ActiveViewManager.GetComponent<ViewManagerBase>().ActualZoom = GetComponent<Camera>().orthographicSize;
                    }

					UpdateBounds();
                }

                lastPos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
            }

            Vector2 newOffset = Vector2.zero;

            if (dragging)
            {
				SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);
                newOffset += new Vector2(deltaPos.x * Screen.width / Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y * 0.75f) * GetComponent<Camera>().orthographicSize;
            }

            else if (deltaPos.magnitude > 0.01f)
            {
                deltaPos = Vector2.Lerp(deltaPos, Vector2.zero, Time.realtimeSinceStartup - lastTime);
                newOffset += new Vector2(deltaPos.x * Screen.width / Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y * 0.75f) * GetComponent<Camera>().orthographicSize;
            }

            else if (deltaPos != Vector2.zero)
            {
				SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
                deltaPos = Vector2.zero;
            }

            SetOffset(newOffset);
        }

        // The next frame's inertia Lerp uses the time elapsed since this point.
        lastTime = Time.realtimeSinceStartup;
    }
		
    #endregion

    #region Methods
    /// <summary>
    /// Moves Map1 by an offset in Map1-scale units, then always clamps its position in a range that
    /// narrows as the camera size grows. The x range is ±(1 - aspect·size) / 2 times the x scale,
    /// widened on the right by XOffset; for aspect 16/9, size 0.25, scale 1 and XOffset 0 that is
    /// ±0.278. The y range has an extra lower margin of 0.09·size times the y scale. UpdateBounds
    /// follows each call.
    /// </summary>
    public virtual void SetOffset(Vector2 offset)
	{
		if (offset != Vector2.zero)
		{
			offset = new Vector2(offset.x, Mathf.Clamp(offset.y, -(2f - GetComponent<Camera>().orthographicSize) / 2f, (2f - GetComponent<Camera>().orthographicSize) / 2f));
			// Translate does not apply scale, so the offset is multiplied by Map1's scale here.
			Map1.transform.Translate(new Vector2(offset.x * Map1.transform.localScale.x, offset.y * Map1.transform.localScale.y));
		}

	    Map1.transform.position = new Vector3(
	        Mathf.Clamp(Map1.transform.position.x, 
	                -(1f - (float)Screen.width / Screen.height * GetComponent<Camera>().orthographicSize) / 2f * Map1.transform.localScale.x, 
	                (1f - (float)Screen.width / Screen.height * GetComponent<Camera>().orthographicSize) / 2f * Map1.transform.localScale.x + 
	                XOffset * Map1.transform.localScale.x * GetComponent<Camera>().orthographicSize * Screen.width / Screen.height),
	        Mathf.Clamp(Map1.transform.position.y, 
	                -(1f - GetComponent<Camera>().orthographicSize) / 2f * Map1.transform.localScale.y - 0.09f * Map1.transform.localScale.y * GetComponent<Camera>().orthographicSize, 
	                (1f - GetComponent<Camera>().orthographicSize) / 2f * Map1.transform.localScale.y), 
	        0);

        UpdateBounds();
    }

    /// <summary>
    /// Shifting Map1 by one localScale moves the view center by MapSizePixels pixels the opposite
    /// way. Half the view spans MapSizePixels / scale × camera size pixels, times aspect
    /// horizontally; with 512 pixels, scale 1, size 0.25 and aspect 2 that is 256 pixels, or 5.625°
    /// of longitude on a 16384-pixel world. Corner longitudes are wrapped with ReformAngle,
    /// latitudes are not.
    /// </summary>
    public virtual void UpdateBounds()
    {
        CurrentImagePosition = new Vector2( CalculatePixelFromLongitude(MapCenterStart.x) - Map1.transform.position.x * MapSizePixelsX / Map1.transform.localScale.x, CalculatePixelFromLatitude(MapCenterStart.y) - Map1.transform.position.y * MapSizePixelsY / Map1.transform.localScale.y );
        CurrentPosition = new Vector2( CalculateLongitudeFromPixel(CurrentImagePosition.x), CalculateLatitudeFromPixel(CurrentImagePosition.y) );

        CurrentBoundP1 = new Vector2( ReformAngle( CalculateLongitudeFromPixel(CurrentImagePosition.x - MapSizePixelsX / Map1.transform.localScale.x * GetComponent<Camera>().orthographicSize * Screen.width / Screen.height) ), CalculateLatitudeFromPixel(CurrentImagePosition.y - MapSizePixelsY / Map1.transform.localScale.y * GetComponent<Camera>().orthographicSize) );
        CurrentBoundP2 = new Vector2( ReformAngle( CalculateLongitudeFromPixel(CurrentImagePosition.x + MapSizePixelsX / Map1.transform.localScale.x * GetComponent<Camera>().orthographicSize * Screen.width / Screen.height) ), CalculateLatitudeFromPixel(CurrentImagePosition.y + MapSizePixelsY / Map1.transform.localScale.y * GetComponent<Camera>().orthographicSize) );

        SendMessage("Map_Updated", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Projects the screen point into NGuiCamera's world and casts a 2-unit ray from z 0 toward
    /// negative z; any collider on the default raycast layers counts as UI. With no NGuiCamera
    /// every point counts as map.
    /// </summary>
    private bool checkNGui(float x, float y)
    {
        if (NGuiCamera == null)
        {
            return false;
        }

        Vector3 p = NGuiCamera.ScreenToWorldPoint(new Vector3(x, y, 0f));
        Ray ray = new Ray(new Vector3(p.x, p.y, 0f), Vector3.back);

        if (Physics.Raycast(ray, 2f))
        {
            return true;
        }
        
        return false;
    }

    protected float ReformAngle(float Angle)
    {
        // Repeat gives 0..360 and values above 180 shift down, so results lie in (-180, 180]: 190
        // becomes -170 and -190 becomes 170.
        Angle = Mathf.Repeat(Angle, 360f);

        if (Angle > 180f)
        {
            Angle -= 360f;
        }

        else if (Angle < -180f)
        {
            Angle += 360f;
        }

        return Angle;
    }

    /// <summary>
    /// With Polar set, any latitude within 16° of the start center is inside whatever its
    /// longitude. Otherwise the corner box is used; when P2.x is not above P1.x the view spans the
    /// 180° meridian and is split in two, e.g. 170..180 and -180..-170 for P1.x 170 and P2.x -170.
    /// </summary>
    public bool IsInMap(float Latitude, float Longitude)
    {
        if (Polar && Mathf.Abs(MapCenterStart.y - Latitude) < 16f)
        {
            return true;
        }

        Vector2 pos = new Vector2(Longitude, Latitude);

        if (CurrentBoundP2.x > CurrentBoundP1.x)
        {
            Rect rectMap = new Rect(CurrentBoundP1.x, CurrentBoundP1.y, CurrentBoundP2.x - CurrentBoundP1.x, CurrentBoundP2.y - CurrentBoundP1.y);

            return rectMap.Contains(pos);
        }

        Rect rect1 = new Rect(CurrentBoundP1.x, CurrentBoundP1.y, 180f - CurrentBoundP1.x, CurrentBoundP2.y - CurrentBoundP1.y);
        Rect rect2 = new Rect(-180f, CurrentBoundP1.y, CurrentBoundP2.x + 180f, CurrentBoundP2.y - CurrentBoundP1.y);

        return rect1.Contains(pos) || rect2.Contains(pos);
    }

    /// <summary>
    /// Tests a fixed MapWidth by MapHeight box around MapCenterStart, ignoring camera and map
    /// position; the defaults around 0,0 cover -180..180 and -90..90.
    /// </summary>
    public bool IsInMap2(float Latitude, float Longitude)
    {
        Vector2 pos = new Vector2(Longitude, Latitude);
        Rect rectMap = new Rect(MapCenterStart.x - MapWidth / 2f, MapCenterStart.y - MapHeight / 2f, MapWidth, MapHeight);

        return rectMap.Contains(pos);
    }

    public float CalculatePixelFromLatitude(float lat)
    {
        // Mercator y: half the height plus W / 2π · ln((1 + sin φ) / cos φ). Latitude 0 gives
        // 10752 / 2 = 5376 with the defaults; at ±90° the cosine is zero and the result is not
        // finite. The half height uses integer division.
        return WorldHeightPixels / 2 + WorldWidthPixels * ( 1f / (2f * Mathf.PI) ) * Mathf.Log( (1f + Mathf.Sin(lat * Mathf.Deg2Rad)) / Mathf.Cos(lat * Mathf.Deg2Rad) );
    }

    public float CalculateLatitudeFromPixel(float y)
    {
        // Inverse of CalculatePixelFromLatitude via asin(tanh(...)), computed in double before
        // narrowing to float.
        return Mathf.Asin( ( float )System.Math.Tanh( ( ( double )y - WorldHeightPixels / 2 ) / ( WorldWidthPixels / ( double )(2f * Mathf.PI) ) ) ) * 180f / Mathf.PI;
    }

    public float CalculatePixelFromLongitude(float lon)
    {
        // Linear: longitude -180 maps to 0 and 0 maps to 8192 with the default 16384-pixel width.
        return (180 + lon) / 360 * WorldWidthPixels;
    }

    public float CalculateLongitudeFromPixel(float x)
    {
        // Pixels outside 0..WorldWidthPixels give longitudes beyond ±180; UpdateBounds wraps only
        // the corner values.
        return -180f + (x / WorldWidthPixels * 360f);
    }
    #endregion

}
