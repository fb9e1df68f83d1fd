/*
 * Sets the stall speed and coefficients for one of five flap bands after calling the base
 * SetFlaps; the values match Aircraft_M29 apart from a CoefficienteAerodinamica of 2.4 instead of
 * 2.3 below 5.
 */
using UnityEngine;

public class Aircraft_SU47 : Aircraft
{
    public override void SetFlaps(float Value)
    {
        base.SetFlaps(Value);

        if (Value < 5)
        {

            StallSpeed = 80;

            CoefficienteAerodinamica = 2.4f;
            CoefficientePortanzaFlap = 0;
        }
        else
        if (Value >= 5 && Value < 12.5f)
        {
            StallSpeed = 78;

            CoefficienteAerodinamica = 3f;
            CoefficientePortanzaFlap = 0;
        }
        else
        if (Value >= 12.5f && Value < 20)
        {
            StallSpeed = 76;

            CoefficienteAerodinamica = 5;
            CoefficientePortanzaFlap = 0.1f;
        }
        else
        if (Value >= 20 && Value < 32.5f)
        {
            StallSpeed = 74;

            CoefficienteAerodinamica = 7;
            CoefficientePortanzaFlap = 0.15f;
        }
        else
        if (Value >= 32.5f)
        {
            // The final test has no upper limit, so 32.5 and anything above it, such as 90, use
            // this band.
            StallSpeed = 72;

            CoefficienteAerodinamica = 9;
            CoefficientePortanzaFlap = 0.2f;
        }
    }
}
