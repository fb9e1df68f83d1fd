/*
 * Draws the radar each FixedUpdate, in three stages. The radar rotates so the current target lies
 * straight up, with the target mark placed by distance. While the missile alarm plays, one child
 * mark per EnemyMissile-tagged object is kept, matched by name. It does nothing while no
 * StateManager is active.
 */
using UnityEngine;

public class GUIRadarHeading : MonoBehaviour
{
	public Transform Missiles;

	public Transform Heading;

	public Transform Target;

	[HideInInspector]
	public float TargetAngle;

	/// <summary>
	/// World distance is divided by Factor to get radar units: 4000 / 200000 gives 0.02; objects at
	/// Limit or farther are hidden.
	/// </summary>
	public float Factor = 200000f;

	public float Limit = 8000f;

	public string MissileResourceName = "MissileMark";

	private void FixedUpdate()
	{
		if (StateManager.ActiveStateManager == null)
		{
			return;
		}
		Vector3 aircraftPosition = StateManager.ActiveStateManager.AircraftPosition;
		float aircraftYaw = StateManager.ActiveStateManager.AircraftEulerAngles.y;
		if (!string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName))
		{
			Heading.GetComponent<Renderer>().enabled = true;
			Vector3 targetPosition = StateManager.ActiveStateManager.TargetPosition;
			float targetYaw = StateManager.ActiveStateManager.TargetEulerAngles.y;
			float deltaX = aircraftPosition.x - targetPosition.x;
			float deltaZ = aircraftPosition.z - targetPosition.z;
			// A target due north at yaw 0 gives Atan2(0, -d) = 180 degrees, minus 180 = 0.
			float angle = Mathf.Atan2(deltaX, deltaZ) * Mathf.Rad2Deg - 180f - aircraftYaw;
			TargetAngle = angle;
			// Rotating the whole radar by -TargetAngle puts the target on its local up axis.
			base.transform.localEulerAngles = new Vector3(0f, 0f, -TargetAngle);
			float targetDistance = Vector3.Distance(aircraftPosition, targetPosition);
			if (targetDistance < Limit)
			{
				// The mark's rotation shows the target's yaw relative to the aircraft, undoing the
				// radar's own rotation.
				Target.localEulerAngles = new Vector3(0f, 0f, -targetYaw + aircraftYaw + TargetAngle);
				Target.localPosition = new Vector3(0f, targetDistance / Factor, 0f);
				Target.GetComponent<Renderer>().enabled = true;
			}
			else
			{
				Target.GetComponent<Renderer>().enabled = false;
			}
		}
		else
		{
			Target.GetComponent<Renderer>().enabled = false;
			Heading.GetComponent<Renderer>().enabled = false;
		}
		if (Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().isPlaying)
		{
			GameObject[] enemyMissiles = GameObject.FindGameObjectsWithTag("EnemyMissile");
			// Marks whose name matches no current missile are removed; Destroy takes effect at
			// frame end, so the child list is unchanged during these loops.
			foreach (Transform missile in Missiles)
			{
				bool found = false;
				foreach (GameObject enemyMissile in enemyMissiles)
				{
					if (missile.name == enemyMissile.name)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					Object.Destroy(missile.gameObject);
				}
			}
			foreach (GameObject missileObject in enemyMissiles)
			{
				GameObject mark = null;
				bool markFound = false;
				foreach (Transform existingMark in Missiles)
				{
					if (existingMark.name == missileObject.name)
					{
						mark = existingMark.gameObject;
						markFound = true;
						break;
					}
				}
				if (!markFound)
				{
					mark = (GameObject)Object.Instantiate(Resources.Load($"Aircrafts/Shared/{MissileResourceName}"), Vector3.zero, base.transform.rotation);
					// Each new mark takes its missile's name so later frames find it again.
					mark.name = missileObject.name;
					mark.transform.parent = Missiles;
				}
				Vector3 position = missileObject.transform.position;
				float missileDeltaX = aircraftPosition.x - position.x;
				float missileDeltaZ = aircraftPosition.z - position.z;
				// Subtracting TargetAngle offsets the radar's rotation; at 90 degrees and 4000
				// units the mark lands at (0.02, 0).
				float missileAngle = Mathf.Atan2(missileDeltaX, missileDeltaZ) * Mathf.Rad2Deg - 180f - aircraftYaw - TargetAngle;
				float missileDistance = Vector3.Distance(aircraftPosition, position);
				if (missileDistance < Limit)
				{
					mark.transform.localPosition = new Vector3(missileDistance / Factor * Mathf.Sin(missileAngle * Mathf.Deg2Rad), missileDistance / Factor * Mathf.Cos(missileAngle * Mathf.Deg2Rad), 0f);
					mark.transform.GetComponent<Renderer>().enabled = true;
				}
				else
				{
					mark.transform.GetComponent<Renderer>().enabled = false;
				}
			}
		}
		else if (Missiles.childCount > 0)
		{
			// Once the alarm stops, marks are removed one per FixedUpdate until none remain.
			Object.Destroy(Missiles.GetChild(0).gameObject);
		}
	}
}
