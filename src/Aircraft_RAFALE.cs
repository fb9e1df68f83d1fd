/*
 * Applies the base flap handling, then picks one of five flap bands; stall speed drops in steps of
 * 5 from 80 to 60 while both coefficients rise.
 */
using UnityEngine;

public class Aircraft_RAFALE : Aircraft
{
    public override void SetFlaps(float Value)
    {
        base.SetFlaps(Value);

        if (Value < 5)
        {

            StallSpeed = 80;

            CoefficienteAerodinamica = 3.2f;
            CoefficientePortanzaFlap = 0;
        }
        else
        if(Value >= 5 && Value < 12.5f)
        {
            StallSpeed = 75;

            CoefficienteAerodinamica = 3.4f;
            CoefficientePortanzaFlap = 0;
        }
        else
        if (Value >= 12.5f && Value < 20)
        {
            // A setting of 15 fails the first two tests and lands here, the first band where
            // CoefficientePortanzaFlap is nonzero.
            StallSpeed = 70;

            CoefficienteAerodinamica = 5;
            CoefficientePortanzaFlap = 0.1f;
        }
        else
        if (Value >= 20 && Value < 32.5f)
        {
            StallSpeed = 65;

            CoefficienteAerodinamica = 6;
            CoefficientePortanzaFlap = 0.15f;
        }
        else
        if (Value >= 32.5f)
        {
            StallSpeed = 60;

            CoefficienteAerodinamica = 9;
            CoefficientePortanzaFlap = 0.2f;
        }
    }
}
