/*
 * Shows a damage overlay picked from the active aircraft's remaining health fraction, hidden at
 * 60% or more.
 */
using UnityEngine;

public class GUIHealth : MonoBehaviour 
{
	public Texture Broken1;
	public Texture Broken2;

	public void UpdateHealth()
	{
		// For example, health 30 of 100 gives 0.3, which picks Broken1.
		float percent = ((float)Level.ActiveLevel.ActiveAircraft.Health / Level.ActiveLevel.ActiveAircraft.InitialHealth);
		
		if (percent >= 0.6f)
		{
			GetComponent<GUITexture>().enabled = false;
		}
		else if (percent >= 0.2f && percent < 0.6f)
		{
			GetComponent<GUITexture>().texture = Broken1;
			GetComponent<GUITexture>().enabled = true;		
		}
		else
		{
			// Any fraction below 0.2 shows Broken2.
			GetComponent<GUITexture>().texture = Broken2;
			GetComponent<GUITexture>().enabled = true;		
		}
	}
}
