/*
 * Highlights the weapon selector for a locally controlled aircraft. It completes when the active
 * weapon name contains weaponID.
 */
using UnityEngine;

public class LevelStep_SelectWeapon : LevelStep {
	
	/// <summary>
	/// Matched as a substring, so any weapon name that contains this ID also satisfies the step.
	/// </summary>
	private string weaponID = "MachineGun";
	
	public LevelStep_SelectWeapon(string WeaponID) {
		weaponID = WeaponID;
	}
	
	public override void Start () {
		base.Start ();
		if (!Master.RemoteControlled) {
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().SetIcon(1);		
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().transform.position = new Vector3(0.75f,0.7f,90f);
			Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = true;
		}
	}
	
	public override void Update () {
		
		if (Level.ActiveLevel.ActiveAircraftWeaponName.Contains(weaponID)) {
			Accomplished = true;
			if (!Master.RemoteControlled) {
				Level.ActiveLevel.Gui.GetComponentInChildren<GUIIndicator>().enabled = false;
			}
			// Stopping the message and advancing the level are not guarded by RemoteControlled.
			Level.ActiveLevel.Gui.GetComponent<GUIManager>().GUIMessage.Stop ();
			Level.ActiveLevel.NextStep();
		}
	}

}
