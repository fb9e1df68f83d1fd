/*
 * Sets the EF's flap handling. After the base class acts, SetFlaps maps the flap value to one of
 * five bands, with stall speed falling from 80 to 72 and drag rising from 3.2 to 9 as the flaps go
 * down.
 */
using Rewired;
using UnityEngine;

public class Aircraft_EF : Aircraft
{
	public Aircraft_EF()
	{
	}

	public override void SetFlaps(float Value)
	{
		base.SetFlaps(Value);
		// There is no lower bound, so negative values also fall in this first band.
		if (Value < 5.0f)
		{
			this.StallSpeed = 80.0f;
			this.CoefficienteAerodinamica = 3.2f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 5.0f && Value < 12.5f)
		{
			this.StallSpeed = 78.0f;
			this.CoefficienteAerodinamica = 3.4f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 12.5f && Value < 20f)
		{
			this.StallSpeed = 76.0f;
			this.CoefficienteAerodinamica = 5.0f;
			this.CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value >= 20.0f && Value < 32.5f)
		{
			this.StallSpeed = 74.0f;
			this.CoefficienteAerodinamica = 6.0f;
			this.CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value >= 32.5f)
		{
			this.StallSpeed = 72.0f;
			this.CoefficienteAerodinamica = 9.0f;
			this.CoefficientePortanzaFlap = 0.2f;
		}
	}
}
