/*
 * Selectable group pin whose first two children, in both the normal and the selected visuals, spin
 * at random speeds that change at random intervals.
 */
using UnityEngine;

public class PinScenarioGroup : PinSelectable {

	private float timeLeft1;
	private float timeLeft2;

	private float lastTime;

	private float speed1;
	private float speed2;

	protected override void Update () {
		float dt = Time.realtimeSinceStartup - lastTime;
		timeLeft1 -= dt;
		timeLeft2 -= dt;
		lastTime = Time.realtimeSinceStartup;

		base.Update ();

		if (timeLeft1 <= 0f) {
			timeLeft1 = Random.Range(0.0f,2.0f);
			// The integer Range excludes its maximum, so speed runs from -300 to 299 degrees per
			// second; no rotation happens on the frame that picks it.
			speed1 = Random.Range(-300,300);
		} else {
			GoNormal.transform.GetChild(0).Rotate(new Vector3(0,0,speed1*dt));
			GoSelected.transform.GetChild(0).Rotate(new Vector3(0,0,speed1*dt));
		}

		if (timeLeft2 <= 0f) {
			timeLeft2 = Random.Range(0.0f,3.0f);
			speed2 = Random.Range(-100,100);
		} else {
			GoNormal.transform.GetChild(1).Rotate(new Vector3(0,0,speed2*dt));
			GoSelected.transform.GetChild(1).Rotate(new Vector3(0,0,speed2*dt));
		}
	}
}
