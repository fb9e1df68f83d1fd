/*
 * Fades a GUITexture indicator between faint (alpha 0.1) and full (alpha 1) while the gear or
 * brake is moving. It is sized and anchored to a screen corner once at Start. With
 * ExecuteInEditMode the fade also runs in the editor.
 */
using UnityEngine;


[ExecuteInEditMode]
public class GUITextureGear : MonoBehaviour {
	
	
	private bool movingGear=false;
	private bool movingBrake=false;
	
	public bool MovingGear 
	{
		get { return movingGear; }
		set { 
			movingGear=value;
			// The indicator stays fully visible while either gear or brake is moving. It returns
			// to faint only when both have stopped.
			if (movingGear){
				targetAlpha=1.0f;
			}else if (!movingBrake){
				targetAlpha=0.1f;
			}
		}
	}
	
	public bool MovingBrake 
	{
		get { return movingBrake; }
		set { 
			movingBrake=value;
			if (movingBrake){
				targetAlpha=1.0f;
			}else if (!movingGear){
				targetAlpha=0.1f;
			}
		}
	}
	
	public eAnControlAlign Align;
	
	public bool ForceShow;
	public Texture GearUp;
	public eAnControlScaleType ScaleType = eAnControlScaleType.SCALEBYWIDTH;
	public float Scale = 1.0f;
	public float TabletScale = 1.0f;
	private float scale=1.0f;
	public float TimeIn = 0.1f;
	public float TimeOut = 0.4f;
	public float CurrentAlpha = 0.1f;
	private float targetAlpha = 0.1f;
	
	protected virtual void Start()
	{
		if (Master.IsTablet)
		{
			scale = TabletScale;
		}
		else
		{
			scale = this.Scale;
		}
		
		
		if (ScaleType == eAnControlScaleType.SCALEBYWIDTH)
		{
			// Keeps the texture's aspect ratio on screen. For scale 0.1, a 1920x1080 screen and a
			// 256x128 texture, Y is 0.1 * 1920/1080 * 128/256 ≈ 0.089.
			transform.localScale = new Vector3(scale,scale * Screen.width/Screen.height * GetComponent<GUITexture>().texture.height/GetComponent<GUITexture>().texture.width,1.0f);
		}
		else if (ScaleType == eAnControlScaleType.SCALEBYHEIGHT)
		{
			transform.localScale = new Vector3( scale * Screen.height/Screen.width * GetComponent<GUITexture>().texture.width/GetComponent<GUITexture>().texture.height,scale,1.0f);
		}
		
		if (Align == eAnControlAlign.LEFT)
		{
			// GUITexture positions are in viewport space, so an offset of half its size puts the
			// texture's bottom corner on the screen corner.
			transform.localPosition = new Vector3(transform.localScale.x/2,transform.localScale.y/2,transform.localPosition.z);
		}
		else if (Align == eAnControlAlign.RIGHT)
		{
			transform.localPosition = new Vector3(1.0f-transform.localScale.x/2,transform.localScale.y/2,transform.localPosition.z);
		}
		
	}
	
	void Update()
	{
		if (ForceShow) 
		{
			Color col = GetComponent<GUITexture>().color;
			col.a = 1.0f;
			CurrentAlpha = 1.0f;
			GetComponent<GUITexture>().color = col;
		}
		else if ((CurrentAlpha != targetAlpha))
		{
			float time = (targetAlpha > CurrentAlpha) ? TimeIn:TimeOut;
			// Each frame covers deltaTime/time of the remaining gap. With TimeIn 0.1 and deltaTime
			// 0.02, that is 20% per frame, so the approach slows as it nears the target.
			CurrentAlpha = Mathf.Lerp(CurrentAlpha,targetAlpha,Time.deltaTime/time);
			// The snap ends the easing, which would otherwise never exactly reach the target, and
			// stops further updates once the values are equal.
			if (Mathf.Abs(CurrentAlpha - targetAlpha) < 0.01f)
				CurrentAlpha = targetAlpha;
			
			Color col = GetComponent<GUITexture>().color;
		    col.a = CurrentAlpha;
			GetComponent<GUITexture>().color = col;
		}
	}
	
	
}
