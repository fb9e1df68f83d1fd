/*
 * Sets the F22's flap handling. After the base class acts, SetFlaps picks one of five flap bands
 * and sets stall speed, drag and flap lift; the values match the F14's flap bands.
 */
using Rewired;
using UnityEngine;

public class Aircraft_F22 : Aircraft
{
	public Aircraft_F22()
	{
	}

	public override void SetFlaps(float Value)
	{
		base.SetFlaps(Value);
		// For example, 40 falls in the top band and gives stall speed 60, drag 9 and flap lift
		// 0.2.
		if (Value < 5.0f)
		{
			this.StallSpeed = 70;
			this.CoefficienteAerodinamica = 3.4f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 5.0f && Value < 12.5f)
		{
			this.StallSpeed = 68;
			this.CoefficienteAerodinamica = 3.4f;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 12.5f && Value < 20.0f)
		{
			this.StallSpeed = 66;
			this.CoefficienteAerodinamica = 5.0f;
			this.CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value >= 20.0f && Value < 32.5f)
		{
			this.StallSpeed = 64;
			this.CoefficienteAerodinamica = 7f;
			this.CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value >= 32.5f)
		{
			this.StallSpeed = 60;
			this.CoefficienteAerodinamica = 9.0f;
			this.CoefficientePortanzaFlap = 0.2f;
		}
	}
}
