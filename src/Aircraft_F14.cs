/*
 * Adds a variable-sweep wing to the shared aircraft behaviour. AnimWingsDown and AnimWingsUp act
 * only during unpaused play: they set the handling values and shadow material at once and start a
 * sweep. FixedUpdate then steps the wing angle each physics tick until it passes the target, snaps
 * it there, and sets the final state and aileron mode. SetFlaps does not check the wing state, so
 * a flap change while swept replaces the swept stall speed and drag.
 */
using Rewired;
using UnityEngine;

public class Aircraft_F14 : Aircraft
{
    /// <summary>
    /// Projector material for the unswept pose, applied by AnimWingsUp; Shadow_F14b is the swept
    /// one, applied by AnimWingsDown.
    /// </summary>
    public Material Shadow_F14a;
    public Material Shadow_F14b;

    /// <summary>
    /// True only from an Anim call until the FixedUpdate step that reaches the target; while false,
    /// FixedUpdate adds nothing to the base behaviour.
    /// </summary>
    private bool moving = false;

    public Aircraft_F14()
    {
    }

    /// <summary>
    /// The wing moves 10 per second of Time.deltaTime, which inside FixedUpdate is the fixed step,
    /// so a full sweep between 0 and -40 takes about four seconds.
    /// </summary>
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (moving)
        {
            switch (WingsState)
            {
                case (eGearState.TOUP):

                    // The target test runs before the step, so the angle can pass 0 for one tick:
                    // at -0.1 with a 0.2 step it becomes 0.1, and the next tick snaps it to 0.
                    if (WingsAngle > 0)
                    {
                        AileronRudder = false;
                        WingsState = eGearState.UP;
                        moving = false;
                        SetWings(0);
                    }
                    else
                    {
                        SetWings(WingsAngle + Time.deltaTime * 10.0f);
                    }
                    break;

                case (eGearState.TODOWN):

                    if (WingsAngle < -40)
                    {
                        AileronRudder = true;
                        WingsState = eGearState.DOWN;
                        moving = false;
                        SetWings(-40);

                        // Once swept, the ailerons' x rotation is zeroed while y and z are kept.
                        goAileronLeft.transform.localEulerAngles = new Vector3(0, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
                        goAileronRight.transform.localEulerAngles = new Vector3(0, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
                    }
                    else
                    {
                        SetWings(WingsAngle - Time.deltaTime * 10.0f);
                    }
                    break;
            }
        }
    }


    public override void SetFlaps(float Value)
    {
        base.SetFlaps(Value);
        if (Value < 5f)
        {
            StallSpeed = 70;
            CoefficienteAerodinamica = 3.4f;
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 5f && Value < 12.5f)
        {
            StallSpeed = 68;
            CoefficienteAerodinamica = 3.4f;
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 12.5f && Value < 20f)
        {
            StallSpeed = 66;
            CoefficienteAerodinamica = 5f;
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20f && Value < 32.5f)
        {
            StallSpeed = 64;
            CoefficienteAerodinamica = 7f;
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value >= 32.5f)
        {
            StallSpeed = 60;
            CoefficienteAerodinamica = 9f;
            CoefficientePortanzaFlap = 0.2f;
        }
    }

    /// <summary>
    /// Only acts while playing and not paused. It swaps the ground shadow, sets swept handling
    /// (stall 80, lower drag, speed factors 0.9) and starts the sweep toward -40.
    /// </summary>
    public override void AnimWingsDown()
    {
        if (Master.GameState == eGameState.PLAYING && Master.Paused == false)
        {
            Level.ActiveLevel.Shadow.GetComponent<Projector>().material = Shadow_F14b;

            StallSpeed = 80;
            CoefficienteAerodinamica = 2.7f;
            SpeedFactorH = 0.9f;
            SpeedFactorV = 0.9f;

            WingsState = eGearState.TODOWN;
            // FixedUpdate performs the sweep and clears this flag; the handling values above apply
            // from the start, not when the sweep ends.
            moving = true;
        }
    }

    /// <summary>
    /// The reverse of AnimWingsDown. It restores the shadow, stall 70, drag 3.4 and speed factors
    /// 0.8, then sweeps back to 0. These values match the lowest flap band in SetFlaps.
    /// </summary>
    public override void AnimWingsUp()
    {
        if (Master.GameState == eGameState.PLAYING && Master.Paused == false)
        {
            Level.ActiveLevel.Shadow.GetComponent<Projector>().material = Shadow_F14a;

            StallSpeed = 70;
            CoefficienteAerodinamica = 3.4f;
            SpeedFactorH = 0.8f;
            SpeedFactorV = 0.8f;

            WingsState = eGearState.TOUP;
            moving = true;
        }
    }
}
