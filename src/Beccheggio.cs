/*
 * Rocks the object around its X axis in alternating swings. Each swing lasts currentRollTime,
 * which is RollTime plus a random offset within ±RollTimeVariation, and peaks near
 * currentRollAngle, drawn the same way from RollAngle. The first half of a swing eases the angle
 * out and the second half runs the same curve in reverse. When a swing ends, new values are drawn
 * and the sign flips, so the next swing tilts the other way.
 */
using UnityEngine;
using System;

public class Beccheggio : MonoBehaviour {
	
	public float RollTime = 7.0f;
	public float RollAngle = 3.0f;
	public float RollTimeVariation = 2.0f;
	public float RollAngleVariation = 1.0f;
	
	private float elapsedRollTime = 0.0f;
	
	/// <summary>
	/// These starting values are overwritten in Start before the first FixedUpdate.
	/// </summary>
	private float currentRollTime = 10.0f;
	private float currentRollAngle = 10.0f;
	
	private float pitchAngle = 0.0f;
	private float pitchAngleSign = 1.0f;
	
	// Use this for initialization
	void Start () {
		elapsedRollTime = 0.0f;
		
		currentRollTime = this.RollTime + UnityEngine.Random.Range(-this.RollTimeVariation, this.RollTimeVariation);
		currentRollAngle = this.RollAngle + UnityEngine.Random.Range(-this.RollAngleVariation, this.RollAngleVariation);
	}
	
	void FixedUpdate () {
		
		this.elapsedRollTime += Time.deltaTime;
		
		if (this.elapsedRollTime < this.currentRollTime/2) {
			
			// Progress is elapsed over half the duration: with currentRollTime 7, half is 3.5, so
			// at 1.75 s the easing input is 0.5.
			pitchAngle = Easing.EaseOut(this.elapsedRollTime/(this.currentRollTime/2), EasingType.Sine) * this.currentRollAngle;
			
		}
		else if (this.elapsedRollTime < this.currentRollTime) {
			
			// The input runs from 1 back toward 0: at 5.25 s of 7, (7 - 5.25) / 3.5 = 0.5.
			pitchAngle = Easing.EaseOut( (this.currentRollTime - this.elapsedRollTime)/(this.currentRollTime/2) , EasingType.Sine) * this.currentRollAngle;
			
		}
		else {
			this.elapsedRollTime = 0.0f;
			
			currentRollTime = this.RollTime + UnityEngine.Random.Range(-this.RollTimeVariation, this.RollTimeVariation);
			currentRollAngle = this.RollAngle + UnityEngine.Random.Range(-this.RollAngleVariation, this.RollAngleVariation);
			// Flipping the sign makes the next swing mirror this one.
			pitchAngleSign = pitchAngleSign * -1;
		}
		
		// Only X is driven; Y and Z are copied back unchanged.
		transform.eulerAngles = new Vector3 (pitchAngle * pitchAngleSign, transform.eulerAngles.y, transform.eulerAngles.z);
		
	}
}
