/*
 * Blinks the first child object: every CicleTime seconds it turns the child on and starts a
 * separate coroutine that turns it off OnTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class TimeLights : MonoBehaviour {

	public float CicleTime = 2;

	public float OnTime = 1;

	bool LightsOn;

	GameObject LightsGroup;
	
	void Start ()
	{
		// The blinking starts only when an active level with an aircraft exists; otherwise the
		// child is never toggled.
		if (Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft.gameObject != null)
		{
			LightsGroup = transform.GetChild (0).gameObject;
			
			StartCoroutine (updateValue ());
		}
	}

	IEnumerator updateValue ()
	{
		while (true)
		{
			LightsOn = true;
			
			LightsGroup.SetActive (LightsOn);
			
			StartCoroutine (updateValueOff ());
			
			yield return new WaitForSeconds (CicleTime);
		}
	}
	
	IEnumerator updateValueOff ()
	{
		yield return new WaitForSeconds (OnTime);
		
		LightsOn = false;
		
		LightsGroup.SetActive (LightsOn);
	}
}
