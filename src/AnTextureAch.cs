/*
 * Shows the GUITexture only when the PlayerPrefs float keyed by VariableName plus the local user
 * id reaches 100; a missing key reads 0 and hides it.
 */
using System;

using UnityEngine;

public class AnTextureAch : AnTexture {
	
	public string VariableName = string.Empty;

	
	// Use this for initialization
	public override void Start (){
		
		base.Start ();
		if (PlayerPrefs.GetFloat(VariableName + Social.localUser.id,0).CompareTo(100f) >= 0){
			GetComponent<GUITexture>().enabled = true;
		}
		else{
			GetComponent<GUITexture>().enabled = false;
		}
	}
}
