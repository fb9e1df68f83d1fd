/*
 * Shows every child renderer while a missile target exists and hides them all when it is disabled.
 */
using UnityEngine;

public class GUITargetView : MonoBehaviour {

	void Start () {
		if (Level.ActiveLevel.CurrentMissileTarget!=null){
			enabled=true;
		}else{
			// Disabling the component runs OnDisable, which hides the children.
			enabled=false;
		}
		
	}

	void OnEnable(){

		if (Level.ActiveLevel.CurrentMissileTarget!=null){
			
			Renderer[] allChildren=GetComponentsInChildren<Renderer>();
			foreach(Renderer child in allChildren){
				child.enabled=true;
			}
		}else{
			// Disabling from inside OnEnable runs OnDisable right away, so the children end up
			// hidden.
			enabled=false;
		}
		
	}
	
	void OnDisable(){
		Renderer[] allChildren=GetComponentsInChildren<Renderer>();
		foreach(Renderer child in allChildren){
			child.enabled=false;
		}
		
	}
}
