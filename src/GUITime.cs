/*
 * Shows the active level's elapsed time as MM:SS on the attached GUIText, refreshing every half
 * second through a coroutine that starts on enable and stops on disable. The text turns red once
 * the time passes a positive saved best time, and stays green otherwise.
 */
using UnityEngine;
using System.Collections;

public class GUITime : MonoBehaviour {
	public Material GreenMaterial;
	public Material RedMaterial;
	void OnEnable() {
		if(Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft.gameObject != null) {
			// The coroutine is started by name so that StopCoroutine with the same string can end
			// it.
			StartCoroutine("updateValue");
		}
	}

	void OnDisable() {
		StopCoroutine("updateValue");
	}

	IEnumerator updateValue() {
		while(true) {
			// A best time of zero or less counts as no record, so the text stays green.
			if(Level.ActiveLevel.LevelTime > Level.ActiveLevel.BestSavedTime && Level.ActiveLevel.BestSavedTime > 0) {
				gameObject.GetComponent<GUIText>().material = RedMaterial;
			}
			else {
				gameObject.GetComponent<GUIText>().material = GreenMaterial;
			}
			float time = Level.ActiveLevel.LevelTime;
			int min = Mathf.FloorToInt(time /60);
			// For a time of 125.7, min is 2 and sec is 5, shown as "02:05".
			int sec = Mathf.FloorToInt(time - min * 60);
			gameObject.GetComponent<GUIText>().text = string.Format("{0:00}:{1:00}", min, sec);
			yield return new WaitForSeconds(0.5f);
		}
	}

}
