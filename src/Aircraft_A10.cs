/*
 * Sets the A10's flap handling. SetFlaps lets the base class act first, then sorts the flap value
 * into five bands. For each band it sets stall speed, drag and flap lift, which step from 60, 6
 * and 0 in the lowest band to 52, 10 and 0.2 in the highest.
 */
using Rewired;
using UnityEngine;

public class Aircraft_A10 : Aircraft
{
	public Aircraft_A10()
	{
	}

	public override void SetFlaps(float Value)
	{
		base.SetFlaps(Value);
		// A NaN value fails every test and leaves the three fields as they were.
		if (Value < 5.0f)
		{
			this.StallSpeed = 60.0f;
			this.CoefficienteAerodinamica = 6.0f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 5.0f && Value < 12.5f)
		{
			this.StallSpeed = 58.0f;
			this.CoefficienteAerodinamica = 6.0f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 12.5f && Value < 20.0f)
		{
			this.StallSpeed = 56.0f;
			this.CoefficienteAerodinamica = 7.0f;
			this.CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value >= 20.0f && Value < 32.5f)
		{
			this.StallSpeed = 54.0f;
			this.CoefficienteAerodinamica = 8.0f;
			this.CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value >= 32.5f)
		{
			this.StallSpeed = 52.0f;
			this.CoefficienteAerodinamica = 10.0f;
			this.CoefficientePortanzaFlap = 0.2f;
		}
	}
}
