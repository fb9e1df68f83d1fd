/*
 * Loads a material from Resources: quality level 3 or above uses HighMaterial, and lower levels
 * use StandardMaterial.
 */
using UnityEngine;

public class QualityMaterials : MonoBehaviour {
	
	public string StandardMaterial;
	public string HighMaterial;
	
	void Awake () {
		if (QualitySettings.GetQualityLevel() >= 3) {
			GetComponent<MeshRenderer>().material = (Material)Resources.Load(HighMaterial);
		}
		else {
			GetComponent<MeshRenderer>().material = (Material)Resources.Load(StandardMaterial);
		}
	}

}
