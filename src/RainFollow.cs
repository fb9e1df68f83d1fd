/*
 * Keeps rain emitting ten units above the active aircraft and turned to its heading while it flies
 * below height 1000. Above that, emission is switched off.
 */
using UnityEngine;

public class RainFollow : MonoBehaviour
{
	void FixedUpdate()
	{
		if (Level.ActiveLevel.ActiveAircraft.transform.position.y < 1000) {
			if (!GetComponent<ParticleEmitter>().emit)
				GetComponent<ParticleEmitter>().emit = true;
			transform.position = Level.ActiveLevel.ActiveAircraft.transform.position + Vector3.up * 10;
			transform.eulerAngles = new Vector3(0, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y, 0);
		}
		else {
			GetComponent<ParticleEmitter>().emit = false;
		}
	}
}
