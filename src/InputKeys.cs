using UnityEngine;

/// <summary>
/// The player's key bindings, one key per action. Load() reads them back from PlayerPrefs under the
/// names the options screen saves them with (InputKeyText.KeyPrefCode), or takes the defaults.
/// </summary>
public class InputKeys
{
	public static KeyCode ThrottleUp;
	public static KeyCode ThrottleDown;
	public static KeyCode Flaps;
	public static KeyCode Gear;
	public static KeyCode Airbrake;
	public static KeyCode Hook;
	public static KeyCode Launch;
	public static KeyCode CombatMode;
	public static KeyCode ChangeWeapon;
	public static KeyCode Fire;
	public static KeyCode View;
	public static KeyCode Map;
	public static KeyCode Vertical;
	public static KeyCode Refuel;

	static InputKeys()
	{
		Load();
	}

	public static void Load()
	{
		ThrottleUp = load("KeyThrottleUp", KeyCode.Q);
		ThrottleDown = load("KeyThrottleDown", KeyCode.Z);
		Flaps = load("KeyFlaps", KeyCode.F);
		Gear = load("KeyGear", KeyCode.G);
		Airbrake = load("KeyAirbrake", KeyCode.B);
		Hook = load("KeyHook", KeyCode.H);
		Launch = load("KeyLaunch", KeyCode.L);
		CombatMode = load("KeyCombatMode", KeyCode.C);
		ChangeWeapon = load("KeyChangeWeapon", KeyCode.E);
		Fire = load("KeyFire", KeyCode.Space);
		View = load("KeyView", KeyCode.V);
		Map = load("KeyMap", KeyCode.M);
		Vertical = load("KeyVertical", KeyCode.T);
		Refuel = load("KeyRefuel", KeyCode.R);
	}

	static KeyCode load(string prefCode, KeyCode defaultKey)
	{
		return (KeyCode)PlayerPrefs.GetInt(prefCode, (int)defaultKey);
	}
}
