/*
 * Serializable cloud settings: minimum quality level, center point, quantity range and half side
 * width.
 */
using UnityEngine;


[System.Serializable]
public class CloudsSetting
{
	public int ActiveFromQualityLevel;
	
	public Vector3 Center = new Vector3(0,0,0);

	public int CloudsQuantityMin = 20;

	public int CloudsQuantityMax = 20;

	public float HalfSideWidth = 200;

}
