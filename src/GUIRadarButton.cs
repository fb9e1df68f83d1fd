/*
 * Lets the radar button also cycle radar targets from the keyboard, when unpaused, on the Rewired
 * player's "Change target" press.
 */
using UnityEngine;

public class GUIRadarButton : GUIControlButton
{
	private int playerId;

	private Rewired.Player player;

	private void Awake()
	{
		if (player == null)
		{
			player = Rewired.ReInput.players.GetPlayer(playerId);
		}
	}

	private void radarClick()
	{
		InputManager.ActiveInputManager.NextRadarTarget();
	}

	protected override void Update()
	{
		base.Update();
		if (!Master.Paused && Master.InputKeyboard && player != null && player.GetButtonDown("Change target"))
		{
			radarClick();
		}
	}
}
