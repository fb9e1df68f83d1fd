/*
 * Sets the F16's flap handling. After the base class acts, SetFlaps chooses one of five flap bands
 * and sets stall speed, drag and flap lift, with stall speed going from 79 down to 70 as the flap
 * value rises.
 */
using Rewired;
using UnityEngine;

public class Aircraft_F16 : Aircraft
{
	public Aircraft_F16()
	{
	}

	public override void SetFlaps(float Value)
	{
		base.SetFlaps(Value);
		// A NaN value matches no band and leaves the previous three values in place.
		if (Value < 5.0f)
		{
			this.StallSpeed = 79;
			this.CoefficienteAerodinamica = 2.7f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 5.0f && Value < 12.5f)
		{
			this.StallSpeed = 76;
			this.CoefficienteAerodinamica = 3f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 12.5f && Value < 20.0f)
		{
			this.StallSpeed = 74;
			this.CoefficienteAerodinamica = 5.0f;
			this.CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value >= 20.0f && Value < 32.5f)
		{
			this.StallSpeed = 72;
			this.CoefficienteAerodinamica = 7.0f;
			this.CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value >= 32.5f)
		{
			this.StallSpeed = 70;
			this.CoefficienteAerodinamica = 9.0f;
			this.CoefficientePortanzaFlap = 0.2f;
		}
	}
}
