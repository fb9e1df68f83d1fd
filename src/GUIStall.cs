/*
 * Polls the active aircraft's Stallo flag twice a second and shows the renderer only while the
 * flag is set.
 */
using UnityEngine;
using System.Collections;

public class GUIStall : MonoBehaviour {
	void OnEnable() {
		// The coroutine is started by name so that OnDisable can stop it by the same name.
		StartCoroutine("updateValue");
	}

	void OnDisable() {
		StopCoroutine("updateValue");
	}

	IEnumerator updateValue() {
		while (true) {
			GetComponent<Renderer>().enabled=(Level.ActiveLevel.ActiveAircraft.Stallo); 
			yield return new WaitForSeconds(0.5f);
		}
	}	
}
