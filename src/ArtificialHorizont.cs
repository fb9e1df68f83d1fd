/*
 * Each physics step, copies parent heading, doubles parent pitch, zeroes roll.
 */
using UnityEngine;

public class ArtificialHorizont : MonoBehaviour {
	void FixedUpdate () {
		transform.eulerAngles = new Vector3 (transform.parent.eulerAngles.x * 2.0f, transform.parent.eulerAngles.y, 0);
	}
}
