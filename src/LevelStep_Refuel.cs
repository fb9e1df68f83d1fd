/*
 * On the first approach within Distance of TargetGO, spawns the tanker model under it, turns it to
 * the player's heading and prepares the aircraft for refueling. StartRefueling then starts a
 * 12-second countdown that advances the level.
 */
using UnityEngine;

public class LevelStep_Refuel : LevelStep {
	
	/// <summary>
	/// Seconds of refueling still needed. The value only decreases after StartRefueling sets
	/// refueling.
	/// </summary>
	private float refuelingLeft = 12;	
	private bool refueling;
	/// <summary>
	/// Limits the spawn block to a single run. Because of the else, the countdown cannot tick in
	/// that same frame.
	/// </summary>
	private bool instantiated;
	
	[HideInInspector]public GameObject E767;
	
	public override void Update () {		
		if (!instantiated && Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position,TargetGO.transform.position)<Distance) {
			instantiated = true;
			E767 = (GameObject)Object.Instantiate(Resources.Load("Aircrafts/E767/E767R"),TargetGO.transform.position,TargetGO.transform.rotation);
			E767.transform.parent = TargetGO.transform;
			TargetGO.GetComponent<E767>().enabled = true;
			TargetGO.transform.eulerAngles = new Vector3(0f,Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y,0f);
			Level.ActiveLevel.ActiveAircraft.PrepareRefueling(true);
			// Landing lights are deactivated when the weather set has Lights off, and their Light
			// components are also disabled at quality level 0.
			if (!WeatherSet.ActiveWeatherSet.Lights) {
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("LandingLights")) {
					go.SetActive(false);
				}
			}
			if (QualitySettings.GetQualityLevel()==0) {
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("LandingLights")) {
					foreach(Light l in go.GetComponentsInChildren<Light>()) {
						l.enabled = false;
					}
				}
			}
			Level.ActiveLevel.ShowMessage(Localization.Get("msg_refuel"),6f,7f);	
			Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().AddAudioMessage("approachrefuel");
		}
		else if (refueling) {
			refuelingLeft-=Time.deltaTime;
			if (refuelingLeft<0f){				
				Level.ActiveLevel.NextStep();
				Level.ActiveLevel.ActiveAircraft.StopRefueling();
			}
		}
	}
	
	public void StartRefueling() {
		refueling = true;
	}
}
