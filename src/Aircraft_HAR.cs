/*
 * Extends the base aircraft with a hover mode that tilts two engine transforms between 0 and 90
 * degrees. Each physics step, FixedUpdate applies random gusts, reads the stick, burns fuel (twice
 * as fast when hovering) and eases the engines toward their target angle. It then runs the update
 * routine for the current Stato, using the vertical variants when Vertical is set. SetVertical
 * switches mode one physics step later through a coroutine that resets drag and input filtering.
 * Replay hooks save and restore the engine angle alongside the base frame data.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Aircraft_HAR : Aircraft
{
	public Transform VerticalEngine1;

	public Transform VerticalEngine2;

	private float verticalEngineAngle;

	private float verticalEngineAngleTo;

	private Vector3 VectorOut = Vector3.up;

	private Vector3 VectorTo = Vector3.up;

	/// <summary>
	/// Maps flap bands to stall speed, drag coefficient and extra lift. For example, a Value of 15
	/// falls in the 12.5 to 20 band and gives stall 76, drag 9 and lift bonus 0.1. The two bands
	/// below 12.5 differ only in stall speed.
	/// </summary>
	public override void SetFlaps(float Value)
	{
		base.SetFlaps(Value);
		if (Value < 5f)
		{
			StallSpeed = 80f;
			CoefficienteAerodinamica = 6.1f;
			CoefficientePortanzaFlap = 0f;
		}
		else if (Value >= 5f && Value < 12.5f)
		{
			StallSpeed = 78f;
			CoefficienteAerodinamica = 6.1f;
			CoefficientePortanzaFlap = 0f;
		}
		else if (Value >= 12.5f && Value < 20f)
		{
			StallSpeed = 76f;
			CoefficienteAerodinamica = 9f;
			CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value >= 20f && Value < 32.5f)
		{
			StallSpeed = 74f;
			CoefficienteAerodinamica = 11f;
			CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value >= 32.5f)
		{
			StallSpeed = 72f;
			CoefficienteAerodinamica = 13f;
			CoefficientePortanzaFlap = 0.2f;
		}
	}

	protected override void FixedUpdate()
	{
		// Returning here also skips the Velocity update at the end, so lastPosition keeps its
		// pre-intro value.
		if (Master.GameState == eGameState.INTRO)
		{
			return;
		}
		wingDxTrailRenderer.enabled = false;
		wingSxTrailRenderer.enabled = false;
		// When the gust timer runs out, a new random duration up to rafficaDuration is drawn, with
		// new offsets in the range of plus or minus rafficaStrength.
		if (raffica > 0f)
		{
			raffica -= Time.deltaTime;
		}
		else
		{
			raffica = UnityEngine.Random.Range(0f, 1f) * rafficaDuration;
			deltaX = UnityEngine.Random.Range(-1f, 1f) * rafficaStrength;
			deltaY = UnityEngine.Random.Range(-1f, 1f) * rafficaStrength;
		}
		// deltaXX and deltaYY build up the gust offsets every step and reset to zero every 5
		// seconds. The tilt-input path of hover flight reads them.
		if (resetTime <= 0f)
		{
			resetTime = 5f;
			deltaXX = 0f;
			deltaYY = 0f;
		}
		else
		{
			resetTime -= Time.deltaTime;
			deltaXX += deltaX;
			deltaYY += deltaY;
		}
		if (Master.GameState == eGameState.PLAYING && !ControlsDisabled && Master.InputKeyboard && !Master.RemoteControlled)
		{
			if (Master.IsMobile)
			{
				AsseH = Input.GetAxis("Horizontal") + deltaX;
				AsseV = Input.GetAxis("Vertical") + deltaY;
			}
			else
			{
				// Multiplying the axis by its own absolute value keeps the sign but softens small
				// inputs: a deflection of 0.5 gives 0.25.
				AsseH = Mathf.Abs(player.GetAxis("Cloche axis X")) * player.GetAxis("Cloche axis X") + deltaX;
				AsseV = Mathf.Abs(player.GetAxis("Cloche axis Y")) * player.GetAxis("Cloche axis Y") + deltaY;
			}
			SetTail();
		}
		SetAirbrake();
		// Burn scales with Potenza. A FuelLeft of exactly zero matches neither branch. A negative
		// FuelLeft is clamped to zero, the turbine sound stops and power is cut once.
		if (FuelLeft > 0f)
		{
			if (Vertical)
			{
				FuelLeft -= Potenza * Time.deltaTime * FuelBurnFactor * 2f;
			}
			else
			{
				FuelLeft -= Potenza * Time.deltaTime * FuelBurnFactor;
			}
		}
		else if (FuelLeft < 0f)
		{
			FuelLeft = 0f;
			goAudioTurbina.GetComponent<AudioSource>().Stop();
			if (Potenza > 0f)
			{
				SetPotenza(0f);
			}
		}
		// The engines turn at 30 degrees per second and snap once they pass the target. With
		// target 90, an angle of 89.5 and a 0.02 s step, the angle goes to 90.1; on the next step
		// it is not below 90, so it is set to 90.
		if (verticalEngineAngleTo != verticalEngineAngle)
		{
			if (Vertical)
			{
				if (verticalEngineAngle < verticalEngineAngleTo)
				{
					verticalEngineAngle += Time.deltaTime * 30f;
				}
				else
				{
					verticalEngineAngle = verticalEngineAngleTo;
				}
			}
			else if (verticalEngineAngle > verticalEngineAngleTo)
			{
				verticalEngineAngle -= Time.deltaTime * 30f;
			}
			else
			{
				verticalEngineAngle = verticalEngineAngleTo;
			}
			VerticalEngine1.localEulerAngles = new Vector3(verticalEngineAngle, 0f, 0f);
			VerticalEngine2.localEulerAngles = new Vector3(verticalEngineAngle, 0f, 0f);
		}
		if (LandingGearState == eGearState.TODOWN || LandingGearState == eGearState.TOUP)
		{
			// When the gear timer drops below zero, the pending down or up transition is
			// completed.
			timeGearLeft -= Time.deltaTime;
			if (timeGearLeft < 0f)
			{
				if (LandingGearState == eGearState.TODOWN)
				{
					GearDown();
				}
				if (LandingGearState == eGearState.TOUP)
				{
					GearUp();
				}
			}
		}
		// Outside play, crash states keep a splash at sea level while the aircraft is at or below
		// y 0 and moving faster than 2. A FixedJoint to the carrier ship is added only if the
		// aircraft is between 0 and 30 high, within 60 of the carrier, within 7 of its velocity,
		// and has no joint yet.
		if (Master.GameState != eGameState.PLAYING)
		{
			switch (Stato)
			{
			case eAereoState.APPONTATO:
                break;
            case eAereoState.ESPLOSO:
			case eAereoState.COLLISIONETERRA:
				if (!goSplash.GetComponent<ParticleEmitter>().emit)
				{
					if (Velocity.magnitude > 2f && base.transform.position.y <= 0f)
					{
						goSplash.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
						goSplash.GetComponent<ParticleEmitter>().emit = true;
					}
                }
                else
				{
					goSplash.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
					if (Velocity.magnitude < 2f || base.transform.position.y > 0f)
					{
						goSplash.GetComponent<ParticleEmitter>().emit = false;
					}
				}
				if (goCarrier != null && base.transform.position.y > 0f && base.transform.position.y < 30f)
				{
					if ((base.transform.position - goCarrier.transform.position).magnitude < 60f && (goCarrier.GetComponent<Rigidbody>().velocity - GetComponent<Rigidbody>().velocity).magnitude < 7f && base.gameObject.GetComponents<FixedJoint>().Length == 0)
					{
						FixedJoint fixedJoint = base.gameObject.AddComponent(typeof(FixedJoint)) as FixedJoint;
						fixedJoint.connectedBody = goCarrierShip.GetComponent<Rigidbody>();
					}
				}
				break;
			default:
				// Other non-playing states stop the body and add an upward 9.81 acceleration,
				// matching Unity's default gravity, so the aircraft hangs in place.
				if (!GetComponent<Rigidbody>().isKinematic)
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
				GetComponent<Rigidbody>().AddForce(0f, 9.81f, 0f, ForceMode.Acceleration);
				break;
			}
		}
		else
		{
			// Altitude is resampled every AltitudeUpdateInterval. A ray cast from 2 units below
			// the active aircraft against layer mask 32768 gives height above the hit. The hit
			// point is floored at 0, so the sea surface counts as ground.
			if (altitudeTimeLeft <= 0)
			{
				altitudeTimeLeft = AltitudeUpdateInterval;
				Altitude = base.transform.position.y;
				Ray ray = new Ray(Level.ActiveLevel.ActiveAircraft.transform.position + Vector3.down * 2f, Vector3.down);
				if (Physics.Raycast(ray, out var hitInfo, 10000f, 32768))
				{
					Altitude = Level.ActiveLevel.ActiveAircraft.transform.position.y - Mathf.Max(0f, hitInfo.point.y);
				}
			}
			else
			{
				altitudeTimeLeft -= Time.deltaTime;
			}
			// Above 0.9 power, both afterburner effects get a random scale and spin each step,
			// which makes them flicker.
			if (Potenza > 0.9f && goBurnDx != null && goBurnSx != null)
			{
				goBurnDx.transform.localScale = new Vector3(UnityEngine.Random.Range(0.8f, 0.85f), UnityEngine.Random.Range(0.8f, 0.85f), UnityEngine.Random.Range(0.8f, 0.85f));
				goBurnDx.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
				goBurnSx.transform.localScale = new Vector3(UnityEngine.Random.Range(0.8f, 0.85f), UnityEngine.Random.Range(0.8f, 0.85f), UnityEngine.Random.Range(0.8f, 0.85f));
				goBurnSx.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
			}
			switch (Stato)
			{
			case eAereoState.INVOLO:
				if (Vertical)
				{
					UpdateVoloVerticale();
				}
				else if (!AutoPilot)
				{
					UpdateVolo();
				}
				else
				{
					UpdateAutoPilot();
				}
				break;
			case eAereoState.DECOLLO:
				UpdateDecollo();
				break;
			case eAereoState.APPONTAGGIO:
				UpdateAppontaggio();
				break;
			case eAereoState.ATTERRAGGIO:
				UpdateAtterraggio();
				break;
			case eAereoState.AMMARAGGIO:
				UpdateAmmaraggio();
				break;
			// Ground and deck states pin Altitude at 2, which keeps the thrust altitude formula at
			// its low-altitude end.
			case eAereoState.ATERRA:
			case eAereoState.ATTERRATOBASE:
			case eAereoState.ATTERRATOHANGAR:
				Altitude = 2f;
				if (Vertical)
				{
					UpdateTerraVerticale();
				}
				else
				{
					UpdateTerra();
				}
				break;
			case eAereoState.INPONTE:
				Altitude = 2f;
				if (Vertical)
				{
					UpdateInPonteVerticale();
				}
				else
				{
					UpdateTerra();
				}
				break;
			case eAereoState.INMARE:
				Altitude = 2f;
				UpdateMare();
				break;
			case eAereoState.APPONTATO:
				Altitude = 2f;
				UpdateAppontato();
				break;
			case eAereoState.LANCIO:
				Altitude = 2f;
				UpdateLancio();
				break;
			case eAereoState.LANCIOPRONTO:
				Altitude = 2f;
				break;
			case eAereoState.REFUELING:
				UpdateRefueling();
				break;
			}
		}
		// Velocity comes from the transform's movement per step, not from the rigidbody. Accel is
		// smoothed from the change in Velocity and capped at a change rate of 400.
		Vector3 previousVelocity = Velocity;
		Velocity = (base.transform.position - lastPosition) / Time.deltaTime;
		Accel = Vector3.SmoothDamp(Accel, (Velocity - previousVelocity) / Time.deltaTime, ref accelChangeVel, Time.deltaTime * 10f, 400f);
		lastPosition = base.transform.position;
	}

	/// <summary>
	/// Hover flight. Drag eases toward horizontal speed divided by 10, clamped to 0.1 to 0.5: 3 m/s
	/// gives 0.3, and 20 m/s gives 0.5.
	/// </summary>
	private void UpdateVoloVerticale()
	{
		Stallo = false;
		wingDxTrailRenderer.enabled = false;
		wingSxTrailRenderer.enabled = false;
		GetComponent<Rigidbody>().drag = Mathf.Lerp(GetComponent<Rigidbody>().drag, Mathf.Clamp(new Vector3(GetComponent<Rigidbody>().velocity.x, 0f, GetComponent<Rigidbody>().velocity.z).magnitude / 10f, 0.1f, 0.5f), Time.deltaTime);
		Velocita = Vector3.Project(GetComponent<Rigidbody>().velocity, base.transform.forward).magnitude;
		float coefficiente = CoefficienteAerodinamica;
		// A roll to the right gives a negative sine here and yaws the aircraft at up to 15 degrees
		// per second, so banking turns it.
		float turnFactor = Mathf.Sin(base.transform.eulerAngles.z * Mathf.Deg2Rad) * -1f;
		if (Master.GameState == eGameState.PLAYING && !ControlsDisabled)
		{
			if (Master.InputKeyboard && !Master.RemoteControlled)
			{
				base.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(base.transform.localEulerAngles.x, 5f * AsseV, Time.deltaTime * 2f), base.transform.localEulerAngles.y, Mathf.LerpAngle(base.transform.localEulerAngles.z, 5f * -AsseH, Time.deltaTime * 2f));
				base.transform.Rotate(0f, Time.deltaTime * 15f * turnFactor, 0f);
				// Pushing the stick forward beyond 0.1 swings the thrust vector toward a blend of
				// 25% forward and 75% up. Otherwise it eases back to straight up.
				if (AsseV > 0.1f)
				{
					VectorOut = Vector3.Lerp(VectorOut, Vector3.Lerp(base.transform.forward, base.transform.up, 0.75f), Time.deltaTime * Math.Abs(AsseV) / 2f);
				}
				else
				{
					VectorOut = Vector3.Lerp(VectorOut, base.transform.up, Time.deltaTime * 5f);
				}
			}
			else
			{
				// With tilt input, pitch is reduced in proportion to roll over 90 degrees, and
				// gust accumulations are added. Dividing by 15 makes a 15 degree tilt a full
				// deflection.
				IphoneAccFiltered = InputManager.ActiveInputManager.PitchYaw / 2f;
				TempRot.z = IphoneAccFiltered.z + deltaXX;
				TempRot.x = (IphoneAccFiltered.x + deltaYY) * (1f - Mathf.Abs(IphoneAccFiltered.z / 90f));
				if (turnFactor > 0f)
				{
					TempRot.y += turnFactor * 10f * Time.deltaTime - IphoneAccFiltered.x * Mathf.Abs(IphoneAccFiltered.z / 90f) * Time.deltaTime / 5f;
				}
				else
				{
					TempRot.y += turnFactor * 10f * Time.deltaTime + IphoneAccFiltered.x * Mathf.Abs(IphoneAccFiltered.z / 90f) * Time.deltaTime / 5f;
				}
				AsseV = Mathf.Clamp(TempRot.x / 15f, -1f, 1f);
				AsseH = Mathf.Clamp((0f - TempRot.z) / 15f, -1f, 1f);
				base.transform.Rotate(0f, Time.deltaTime * 15f * turnFactor, 0f);
				base.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(base.transform.localEulerAngles.x, 5f * AsseV, Time.deltaTime * 2f), base.transform.localEulerAngles.y, Mathf.LerpAngle(base.transform.localEulerAngles.z, 5f * -AsseH, Time.deltaTime * 2f));
				if (AsseV > 0.1f)
				{
					VectorOut = Vector3.Lerp(VectorOut, Vector3.Lerp(base.transform.forward, base.transform.up, 0.65f), Time.deltaTime * Math.Abs(AsseV) / 2f);
				}
				else
				{
					VectorOut = Vector3.Lerp(VectorOut, base.transform.up, Time.deltaTime / 2f);
				}
			}
		}
		float livello = Mathf.Cos(base.transform.eulerAngles.x * Mathf.Deg2Rad) * Mathf.Cos(base.transform.eulerAngles.z * Mathf.Deg2Rad);
		// The air brake adds up to 35 to drag, and lowered gear adds 4.
		coefficiente = coefficiente + 35f * AirBrake + ((LandingGearState == eGearState.DOWN) ? 4f : 0f);
		float spinta;
		// Below AltTang, thrust rises from 80% at sea level to 100% at AltTang. Above it, thrust
		// falls linearly and reaches zero 6000 above AltTang. Half of AltTang gives 0.9 times
		// Potenza.
		if (Altitude < AltTang)
		{
			spinta = Potenza * (0.8f + 0.2f * (Altitude / AltTang));
		}
		else
		{
			spinta = Potenza * (1f - (Altitude - AltTang) / 6000f);
		}
		// Below 1.4 times stall speed, lift rises linearly from zero at stall speed. With stall
		// 80, a speed of 96 gives (96-80)/32, half of full lift.
		Portanza = (Velocita > 0f) ? ((Velocita < StallSpeed * 1.4f) ? ((9.81f + CoefficientePortanzaFlap) * ((Velocita - StallSpeed) / (StallSpeed * 0.4f)) * (1f - livello * 0.1f)) : (9.81f + CoefficientePortanzaFlap)) : ((9.81f + CoefficientePortanzaFlap) * -StallSpeed / (StallSpeed * 0.4f) * (1f - livello * 0.1f));
		Resistenza = GetComponent<Rigidbody>().velocity.magnitude * GetComponent<Rigidbody>().velocity.magnitude * coefficiente * 0.2f;
		Accelerazione = (MaxPower * spinta - Resistenza) / GetComponent<Rigidbody>().mass;
		// Horizontal thrust follows the flattened VectorOut. Vertical lift is twice Accelerazione,
		// clamped to 2 to 16, so some climb remains even when drag nearly equals thrust.
		GetComponent<Rigidbody>().AddForce(new Vector3(VectorOut.x, 0f, VectorOut.z) * Accelerazione * 30f, ForceMode.Acceleration);
		GetComponent<Rigidbody>().AddForce(Mathf.Clamp(Accelerazione * 2f, 2f, 16f) * Vector3.up, ForceMode.Acceleration);
		// Below 50 altitude the wind is cut to a tenth, and the current wind eases toward its
		// target.
		windTo = ((Altitude > 50f) ? wind : (wind / 10f));
		windCurrent = Vector3.Lerp(windCurrent, windTo, Time.deltaTime);
		base.transform.position += windCurrent * Time.deltaTime;
	}

	private void UpdateTerraVerticale()
	{
		Stallo = false;
		VectorOut = Vector3.up;
		float coefficiente = CoefficienteAerodinamica;
		if (Master.InputKeyboard && !Master.RemoteControlled)
		{
			// Steering range is 10 degrees at stall speed or above and grows to 50 at standstill.
			// With stall 80 and speed 40, the range is 10 plus 20, or 30.
			wheelFront.steerAngle = AsseH * (10f + Mathf.Max(0f, 40f * (StallSpeed - Velocita) / StallSpeed));
		}
		else
		{
			wheelFront.steerAngle = (0f - InputManager.ActiveInputManager.YawNoSens) / 90f * (10f + Mathf.Max(0f, 40f * (StallSpeed - Velocita) / StallSpeed));
		}
		goWheelMeshFront.transform.localEulerAngles = new Vector3(goWheelMeshFront.transform.localEulerAngles.x, wheelFront.steerAngle / 2f, goWheelMeshFront.transform.localEulerAngles.z);
		wheelFront.brakeTorque = 150f * AirBrake;
		wheelLeft.brakeTorque = 150f * AirBrake;
		wheelRight.brakeTorque = 150f * AirBrake;
		float spinta;
		if (Altitude < AltTang)
		{
			spinta = Potenza * (0.8f + 0.2f * (Altitude / AltTang));
		}
		else
		{
			spinta = Potenza * (1f - (Altitude - AltTang) / 6000f);
		}
		// Above a speed of 1, a constant 10000 is added to the drag to act as rolling resistance.
		// Near standstill the drag is zero.
		Resistenza = (Math.Abs(Velocita) > 1f) ? (Velocita * Velocita * coefficiente * 0.2f + 10000f) : 0f;
		Accelerazione = (MaxPower * spinta - Resistenza) / GetComponent<Rigidbody>().mass;
		// VectorOut is straight up here, so thrust pushes along the aircraft's local up axis.
		GetComponent<Rigidbody>().AddRelativeForce(VectorOut * Accelerazione * 2.5f, ForceMode.Acceleration);
		Velocita = base.transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z;
		// Wheel contacts are counted in 0.3 s windows. A window with none, while the aircraft is
		// not hooked and the game is playing, switches to takeoff.
		if (wheelTouchesTimeLeft < 0f)
		{
			if (wheelTouches == 0 && !Agganciato && Master.GameState == eGameState.PLAYING)
			{
				Stato = eAereoState.DECOLLO;
			}
			else
			{
				wheelTouchesTimeLeft = 0.3f;
				wheelTouches = 0;
			}
		}
		else
		{
			wheelTouchesTimeLeft -= Time.deltaTime;
		}
	}

	/// <summary>
	/// On deck the brakes are held hard. When the speed relative to the carrier drops below 2, the
	/// aircraft is locked down: any spring joint is removed, it is parented to the ship, leveled,
	/// set to deck height and marked as landed. goCarrier must be set.
	/// </summary>
	private void UpdateInPonteVerticale()
	{
		UpdateTerraVerticale();
		wheelFront.brakeTorque = 2000f;
		wheelLeft.brakeTorque = 2000f;
		wheelRight.brakeTorque = 2000f;
		if ((goCarrier.GetComponent<Rigidbody>().velocity - GetComponent<Rigidbody>().velocity).magnitude < 2f)
		{
			wheelFront.brakeTorque = 200000f;
			wheelLeft.brakeTorque = 200000f;
			wheelRight.brakeTorque = 200000f;
			base.GetComponent<Rigidbody>().drag = 5f;
			base.GetComponent<Rigidbody>().angularDrag = 7f;
			SpringJoint springJoint = base.gameObject.GetComponent<SpringJoint>();
			if (springJoint != null)
			{
				UnityEngine.Object.Destroy(springJoint);
			}
			base.transform.parent = goCarrierShip.transform;
			base.transform.localEulerAngles = new Vector3(0f, base.transform.localEulerAngles.y, 0f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, goCarrier.GetComponent<Carrier>().DeckHeight, base.transform.localPosition.z);
			Stato = eAereoState.APPONTATO;
		}
	}

	public override void SetVertical(bool Vertical)
	{
		StartCoroutine(updateVertical(Vertical));
	}

	private IEnumerator updateVertical(bool Vertical)
	{
		// Waiting for the fixed step applies the mode change between physics updates, not during
		// FixedUpdate.
		yield return new WaitForFixedUpdate();
		this.Vertical = Vertical;
		if (Vertical)
		{
			verticalEngineAngleTo = 90f;
			if (Stallo)
			{
				Stallo = false;
				goAudioAlarm.GetComponent<AudioSource>().Stop();
			}
			// Zero drag lets hover flight ramp drag up from scratch. The low-pass orientation and
			// TempRot.y restart from the current attitude, so tilt input does not jump.
			GetComponent<Rigidbody>().drag = 0f;
			GetComponent<Rigidbody>().angularDrag = 0.5f;
			LowPassFilterFactor = 0.001f;
			lowPassValueq = Quaternion.Euler(base.transform.eulerAngles);
			TempRot.y = base.transform.eulerAngles.y;
		}
		else
		{
			verticalEngineAngleTo = 0f;
			if (!GetComponent<Rigidbody>().isKinematic)
			{
				// Sleep and WakeUp clear the body's motion, then the position-derived Velocity is
				// restored as its velocity.
				GetComponent<Rigidbody>().Sleep();
				GetComponent<Rigidbody>().WakeUp();
				GetComponent<Rigidbody>().velocity = Velocity;
			}
			VectorOut = VectorTo;
			LowPassFilterFactor = 0.001f;
			lowPassValueq = Quaternion.Euler(base.transform.eulerAngles);
			TempRot.y = base.transform.eulerAngles.y;
		}
	}

	public override void InitReplay(ObjectFrame Frame)
	{
		base.InitReplay(Frame);
		// The frame is cast with as. A frame that is not an ObjectFrameAircraft gives null, and
		// the next line then throws.
		ObjectFrameAircraft objectFrameAircraft = Frame as ObjectFrameAircraft;
		VerticalEngine1.localEulerAngles = new Vector3(objectFrameAircraft.EnginesAngle, 0f, 0f);
		VerticalEngine2.localEulerAngles = new Vector3(objectFrameAircraft.EnginesAngle, 0f, 0f);
	}

	public override void SetReplayFrame(ObjectFrame Frame)
	{
		base.SetReplayFrame(Frame);
		ObjectFrameAircraft objectFrameAircraft = Frame as ObjectFrameAircraft;
		VerticalEngine1.localEulerAngles = new Vector3(objectFrameAircraft.EnginesAngle, 0f, 0f);
		VerticalEngine2.localEulerAngles = new Vector3(objectFrameAircraft.EnginesAngle, 0f, 0f);
	}

	public override ObjectFrame RecordReplayFrame()
	{
		ObjectFrameAircraft objectFrameAircraft = base.RecordReplayFrame() as ObjectFrameAircraft;
		// Stores the current engine angle, not its target, so playback shows the tilt in progress.
		objectFrameAircraft.EnginesAngle = verticalEngineAngle;
		return objectFrameAircraft;
	}
}
