/*
 * Twice snaps the object's height onto the surface below it, first after 0.2 seconds and again
 * three seconds later, so a layer-15 surface present only by then is also found.
 */
using UnityEngine;
using System.Collections;

public class AutoLevel : MonoBehaviour {
	
	private IEnumerator Start () {
		yield return new WaitForSeconds (0.2f);
		var ray = new Ray(new Vector3(transform.position.x, 10000, transform.position.z), Vector3.down);
		// The mask holds bit 15 only, so the ray ignores every other layer.
		var layermask = 1<<15;
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 20000, layermask)) {
			// Mathf.Max keeps y at 0 or above: a hit at y = -2 gives 0. With no hit, the position
			// is left unchanged.
			transform.position = new Vector3 (transform.position.x, Mathf.Max (0, hit.point.y), transform.position.z);
		}

		yield return new WaitForSeconds (3);
		ray = new Ray(new Vector3(transform.position.x, 10000, transform.position.z), Vector3.down);
		if (Physics.Raycast(ray, out hit, 20000, layermask)) {
			transform.position = new Vector3 (transform.position.x, Mathf.Max (0, hit.point.y), transform.position.z);
		}
	}
}
