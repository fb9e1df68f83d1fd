/*
 * Lets the player rebind one key saved in PlayerPrefs under KeyPrefCode. On enable it shows the
 * saved key in brackets, or None if unset. A click switches on capture mode, and Update saves the
 * pressed key and reloads InputKeys.
 */
using UnityEngine;

public class InputKeyText : MonoBehaviour {

	public string KeyPrefCode;

	private bool changing;

	public void OnEnable() {
		
		
		InputKeys IK = new InputKeys();
		// The key is stored as the integer value of its KeyCode.
		this.GetComponent<GUIText>().text = string.Format("[ {0} ]", ((KeyCode)PlayerPrefs.GetInt(KeyPrefCode, ((int)KeyCode.None))).ToString());
	}
	
	public void changeClick() {
		GetComponent<GUIText>().text = "PRESS KEY...";
		changing = true;
	}

	void Update () {
		if(changing) {
			foreach(KeyCode kcode in System.Enum.GetValues(typeof(KeyCode))) {

				// Return, Pause, Escape, Tab and the arrow keys are skipped, so they cannot be
				// bound.
				if(kcode != KeyCode.Return && kcode != KeyCode.Pause && kcode != KeyCode.Escape && kcode != KeyCode.Tab
				   && kcode != KeyCode.LeftArrow && kcode != KeyCode.RightArrow && kcode != KeyCode.UpArrow && kcode != KeyCode.DownArrow
				   ) {
					if(Input.GetKey(kcode)) {
						// The loop keeps scanning, so if several keys are held, the last one in
						// enum order is saved.
						changing = false;
						this.GetComponent<GUIText>().text = string.Format("[ {0} ]", kcode.ToString());
						PlayerPrefs.SetInt(KeyPrefCode, ((int)kcode));
						InputKeys.Load();
					}
				}
			}
		}
	}
}
