using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; the Update body is empty.
/// </summary>
public class TextNormal : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	    
	}
}
