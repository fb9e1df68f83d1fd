/*
 * Sets the A6's flap handling with the same five bands and values as the A10. After the base class
 * runs, SetFlaps picks a band by flap value and sets stall speed, drag and flap lift.
 */
using Rewired;
using UnityEngine;

public class Aircraft_A6 : Aircraft
{
	public Aircraft_A6()
	{
	}

	public override void SetFlaps(float Value)
	{
		base.SetFlaps(Value);
		// The bands are half-open, so a value of exactly 12.5 lands in the third band and gives
		// 56, 7 and 0.1.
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
