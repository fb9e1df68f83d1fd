/*
 * Each frame sets main texture tiling to floor(Screen.height / Height / orthographicSize) times
 * ScaleX and ScaleY; 1080 pixels, Height 8 and size 5 give 27.
 */
using UnityEngine;

public class MaterialTilingAutoScale : MonoBehaviour
{
	public	Camera RefCamera;
	public	int Height = 8;
	public	float	ScaleX = 1f;
	public	float	ScaleY = 1f;
	// Update is called once per frame
	void Update ()
	{
		int repeats = Mathf.FloorToInt(((float)Screen.height / Height) / (RefCamera.orthographicSize));
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(repeats * ScaleX, repeats * ScaleY));
	}
}
