/*
 * Converts a flap setting into one of five bands and, after the base handling, assigns that band's
 * stall speed and coefficients, which override anything the base set for those fields.
 */
using UnityEngine;

public class Aircraft_M29 : Aircraft
{
    public override void SetFlaps(float Value)
    {
        base.SetFlaps(Value);

        // Any value below 5, negatives included, takes this band; NaN matches no band and keeps
        // the previous values.
        if (Value < 5)
        {

            StallSpeed = 80;

            CoefficienteAerodinamica = 2.3f;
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
            StallSpeed = 72;

            CoefficienteAerodinamica = 9;
            CoefficientePortanzaFlap = 0.2f;
        }
    }
}
