/*
 * Calls DestroyTarget(0) on this object's DestroyableElement when a layer 15 or layer 1 collider
 * enters its trigger.
 */
using UnityEngine;

public class JetCollisione : MonoBehaviour {

	protected virtual void OnTriggerEnter(Collider other){
		
		if(other.gameObject.layer == 15 || other.gameObject.layer == 1){

			GetComponent<DestroyableElement> ().DestroyTarget (0);
		}
	}

}
