/*
 * Sizes and anchors a GUI element in its parent's normalized 0 to 1 space when it starts. It picks
 * the phone or tablet scale factor and sets localScale so one axis follows that factor and the
 * other follows the screen aspect. It then moves the center so an edge sits at an offset from a
 * screen side. Positioning reads localScale, so scaling has to run first.
 */
using UnityEngine;

public class AnElement: MonoBehaviour {
	
	public eAnControlAlign Align;
	public eAnControlVAlign VAlign;
	public float	Offset=0;
	public	float	OffsetH;
	public	float	VOffset = 0;

    public	bool PlatformIOS = true;
	public	bool PlatformANDROID = true;
	public	bool PlatformSTANDALONE = true;
	public	eAnControlScaleType	ScaleType = eAnControlScaleType.SCALEBYHEIGHT;

    public float	ScaleFactor=1f;
	public float	ScaleTabletFactor = 1f;
	protected	float	scale=1f;
	
	
	// Use this for initialization
	protected virtual void Awake (){
	}
	
	protected void InitializePlatform(){
        if (!Application.isPlaying) return;
		// In play mode, the object and its children are deactivated when PlatformANDROID is false.
		if (!PlatformANDROID){
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void Start (){
		InitializePlatform();
		if (Master.IsTablet){
			scale = ScaleTabletFactor;
		}
		else{
			scale = ScaleFactor;
		}
		float	tmpOffset = Offset;
		if (ScaleType == eAnControlScaleType.SCALEBYWIDTH){
			transform.localScale = 	new Vector3(scale/transform.parent.lossyScale.x, scale*Screen.width/Screen.height/transform.parent.lossyScale.y, 1f);
		}
		else if (ScaleType == eAnControlScaleType.SCALEBYHEIGHT){
			// Dividing by the parent's lossyScale cancels inherited scale: at 1920x1080 with scale
			// 0.2 and a unit parent, x = 0.2*1080/1920 = 0.1125, giving 216 by 216 pixels.
			transform.localScale = new Vector3(scale*Screen.height/Screen.width/transform.parent.lossyScale.x, scale/transform.parent.lossyScale.y, 1f);
			tmpOffset = Offset + OffsetH/((float)Screen.width/Screen.height);
		}
		
		
		
		if (Align == eAnControlAlign.LEFT){
			transform.localPosition = new Vector3(transform.localScale.x/2 + tmpOffset, transform.localPosition.y, transform.localPosition.z);
		}
		else if (Align == eAnControlAlign.RIGHT){
			// Position is the center, so half the width plus the offset puts the right edge at 1
			// minus the offset.
			transform.localPosition = new Vector3(-(transform.localScale.x/2 + tmpOffset)+1f, transform.localPosition.y, transform.localPosition.z);
		}
		
		if (VAlign == eAnControlVAlign.TOP){
			transform.localPosition = new Vector3(transform.localPosition.x, 1f-transform.localScale.y/2-VOffset, transform.localPosition.z);
		}
		else if (VAlign == eAnControlVAlign.BOTTOM){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localScale.y/2+VOffset, transform.localPosition.z);
		}
	}
}
