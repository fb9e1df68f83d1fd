/*
 * Sets the F18's flap handling. SetFlaps runs the base handling first, then writes a stall speed,
 * drag and flap lift chosen by which of five flap bands the value falls in. Any values the base
 * sets for these three fields are replaced here.
 */
using Rewired;
using UnityEngine;

public class Aircraft_F18 : Aircraft
{
    public Aircraft_F18()
    {
    }

    public override void SetFlaps(float Value)
    {
        base.SetFlaps(Value);
        // The first two bands share drag 3.4 and flap lift 0, so only stall speed changes below
        // 12.5. For example, 10 gives stall speed 78.
        if (Value < 5f)
        {
            this.StallSpeed = 80f;
            this.CoefficienteAerodinamica = 3.4f;
            this.CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 5f && Value < 12.5f)
        {
            this.StallSpeed = 78f;
            this.CoefficienteAerodinamica = 3.4f;
            this.CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 12.5f && Value < 20f)
        {
            this.StallSpeed = 76f;
            this.CoefficienteAerodinamica = 5f;
            this.CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20f && Value < 32.5f)
        {
            this.StallSpeed = 74f;
            this.CoefficienteAerodinamica = 7f;
            this.CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value >= 32.5f)
        {
            // Every value from 32.5 up, however large, gets these same three values.
            this.StallSpeed = 72f;
            this.CoefficienteAerodinamica = 9f;
            this.CoefficientePortanzaFlap = 0.2f;
        }
    }
}
