using Rewired;
using UnityEngine;

/// <summary>
/// Turns the player's keys (InputKeys) and Rewired actions into commands for the active level and
/// its aircraft: throttle, flaps, gear, air brake, hook, catapult launch, hover, refuelling probe,
/// combat mode, weapons, view, map and pause. The stick is read by the aircraft itself; the device
/// tilt, relative to the last calibration, is kept in PitchYaw for touch play.
/// </summary>
public class InputManager : MonoBehaviour
{
	public static InputManager ActiveInputManager;

	private const float ThrottleStep = 0.1f;
	private const float FlapsStep = 10f;
	private const float FlapsMax = 40f;
	private const int ViewCount = 3;

	/// <summary>Device tilt in degrees: x pitch, z roll; zero when playing with the keyboard.</summary>
	[HideInInspector] public Vector3 PitchYaw;
	/// <summary>The roll tilt in degrees, used to steer the nose wheel.</summary>
	[HideInInspector] public float YawNoSens;

	private Player player;
	private Vector2 tiltZero;
	private bool firing;
	private bool braking;

	void Awake()
	{
		ActiveInputManager = this;
		player = ReInput.players.GetPlayer(0);
	}

	void Update()
	{
		Level level = Level.ActiveLevel;
		if (level == null || Master.GameState != eGameState.PLAYING)
		{
			stopFiring();
			return;
		}

		if (pressed(KeyCode.Escape, "Pause") || Input.GetKeyDown(KeyCode.Pause))
		{
			if (Master.Paused)
			{
				SetResumed();
			}
			else
			{
				SetPaused();
			}
		}
		if (Master.Paused)
		{
			stopFiring();
			return;
		}

		readTilt();

		// The map closes from the keyboard as its Back button would, so not while that is disabled.
		if (pressed(InputKeys.Map, "Map"))
		{
			if (!level.MapMode)
			{
				ShowMap();
			}
			else if (level.Gui.GetComponent<GUIManager>().Map.BtnBack.isEnabled)
			{
				HideMap();
			}
		}
		if (pressed(InputKeys.View, "View"))
		{
			SetViewChanged();
		}

		Aircraft aircraft = level.ActiveAircraft;
		if (!aircraft.ControlsDisabled)
		{
			if (pressed(InputKeys.ThrottleUp, "Throttle up"))
			{
				aircraft.SetPotenza(Mathf.Clamp01(aircraft.Potenza + ThrottleStep));
			}
			if (pressed(InputKeys.ThrottleDown, "Throttle down"))
			{
				aircraft.SetPotenza(Mathf.Clamp01(aircraft.Potenza - ThrottleStep));
			}
			if (pressed(InputKeys.Flaps, "Flaps"))
			{
				aircraft.SetFlaps(aircraft.Flaps + FlapsStep > FlapsMax ? 0f : aircraft.Flaps + FlapsStep);
			}
			if (pressed(InputKeys.Gear, "Gear"))
			{
				if (aircraft.LandingGearState == eGearState.UP)
				{
					aircraft.SetLandingGearDown();
				}
				else if (aircraft.LandingGearState == eGearState.DOWN)
				{
					aircraft.SetLandingGearUp();
				}
			}
			bool brake = held(InputKeys.Airbrake, "Airbrake");
			if (brake != braking)
			{
				braking = brake;
				aircraft.AirBrake = brake ? 1f : 0f;
			}
			if (pressed(InputKeys.Hook, "Hook"))
			{
				aircraft.HookEnabled = !aircraft.HookEnabled;
			}
			if (pressed(InputKeys.Launch, "Launch") && aircraft.Stato == eAereoState.LANCIOPRONTO)
			{
				aircraft.SetLancio();
			}
			if (pressed(InputKeys.Vertical, "Vertical"))
			{
				aircraft.SetVertical(!aircraft.Vertical);
			}
			if (pressed(InputKeys.Refuel, "Refuel"))
			{
				aircraft.PrepareRefueling(!aircraft.RefuelEnabled);
			}
		}

		if (pressed(InputKeys.CombatMode, "Combat mode"))
		{
			level.CombactMode = !level.CombactMode;
		}
		if (pressed(InputKeys.ChangeWeapon, "Change weapon"))
		{
			level.ChangeWeapon();
		}
		bool fire = held(InputKeys.Fire, "Fire") && level.ActiveAircraftWeapon != null;
		if (fire && !firing)
		{
			firing = true;
			level.ActiveAircraftWeapon.FireStart();
		}
		else if (!fire)
		{
			stopFiring();
		}
	}

	bool pressed(KeyCode key, string action)
	{
		return Input.GetKeyDown(key) || player.GetButtonDown(action);
	}

	bool held(KeyCode key, string action)
	{
		return Input.GetKey(key) || player.GetButton(action);
	}

	void stopFiring()
	{
		if (!firing)
		{
			return;
		}
		firing = false;
		if (Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraftWeapon != null)
		{
			Level.ActiveLevel.ActiveAircraftWeapon.FireEnd();
		}
	}

	void readTilt()
	{
		if (Master.InputKeyboard)
		{
			PitchYaw = Vector3.zero;
			YawNoSens = 0f;
			return;
		}
		Vector2 tilt = currentTilt() - tiltZero;
		PitchYaw = new Vector3(tilt.x, 0f, tilt.y);
		YawNoSens = tilt.y;
	}

	/// <summary>
	/// Pitch and roll of the device, in degrees, from the gravity it measures.
	/// </summary>
	Vector2 currentTilt()
	{
		Vector3 gravity = Input.acceleration;
		return new Vector2(Mathf.Asin(Mathf.Clamp(gravity.z, -1f, 1f)) * Mathf.Rad2Deg,
			Mathf.Asin(Mathf.Clamp(gravity.y, -1f, 1f)) * Mathf.Rad2Deg);
	}

	/// <summary>
	/// The way the device is held now becomes the neutral tilt.
	/// </summary>
	public void SetCalibration()
	{
		tiltZero = currentTilt();
	}

	public void SetPaused()
	{
		if (Master.GameState == eGameState.PLAYING && !Master.Paused)
		{
			Level.ActiveLevel.SetPaused();
		}
	}

	public void SetResumed()
	{
		if (Master.Paused)
		{
			Level.ActiveLevel.SetResumed();
		}
	}

	public void ShowMap()
	{
		if (Master.GameState == eGameState.PLAYING && !Master.Paused && !Level.ActiveLevel.MapMode)
		{
			Level.ActiveLevel.ShowMap();
		}
	}

	public void HideMap()
	{
		if (Level.ActiveLevel.MapMode)
		{
			Level.ActiveLevel.HideMap();
		}
	}

	/// <summary>
	/// The next camera view: outside, cockpit, inside the cockpit.
	/// </summary>
	public void SetViewChanged()
	{
		if (Master.GameState == eGameState.PLAYING)
		{
			Level.ActiveLevel.SetView((Master.CameraView + 1) % ViewCount);
		}
	}

	/// <summary>
	/// Puts the outside and cockpit cameras' zoom back to normal when resetZoom is set.
	/// </summary>
	public void ResetView(bool resetZoom)
	{
		if (!resetZoom)
		{
			return;
		}
		Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraTouch>().SetTargetZoom(0f);
		Level.ActiveLevel.InnerCockpitCamera.GetComponentInChildren<CameraCockpitTouch>().SetTargetZoom(0f);
	}

	public void NextRadarTarget()
	{
		Level.ActiveLevel.NextRadarTarget();
	}
}
