/*
 * Lays out a focusable textured control on start and then keeps its look in step with focus. Start
 * picks the phone or tablet scale and the focused or normal texture. It scales the object so the
 * texture keeps its pixel aspect, anchors it to a screen edge and builds a pixel rectangle around
 * its position. Focus changes swap textures, and enabling or disabling the object toggles the
 * GUITextures on it and its active children.
 */
using UnityEngine;

public class AnTextureControl : AnControl {
	
	public Vector2 OverrideArea = Vector2.zero;
	
	public Texture	textureNormal;
	public Texture	textureOn;
	
	protected Rect	rect;
	protected Rect	rectScreen;
	
	private SlidePanelBase searchSlidePanel(GameObject go){
		return go.GetComponentInChildren<SlidePanelBase>();
	}
	// Use this for initialization
	public override void Start(){
		base.Start ();
		
		if (Master.IsTablet){
			scale = ScaleTabletFactor;
		}
		else{
			scale = ScaleFactor;
		}
		// The texture is chosen before scaling because the scale reads its width and height; at
		// 1920x1080, scale 0.1 and a 256x128 texture scaled by width, y = 0.1*1920/1080*128/256 ≈
		// 0.0889, so 192 by 96 pixels, keeping 2:1.
		if (GetComponent<GUITexture>() != null){
			if (Focused && Master.InputKeyboard){
				GetComponent<GUITexture>().texture = textureOn;
			}
			else{
				GetComponent<GUITexture>().texture = textureNormal;
			}
			if (ScaleType == eAnControlScaleType.SCALEBYWIDTH){
				transform.localScale = new Vector3(scale, scale*Screen.width/Screen.height *GetComponent<GUITexture>().texture.height/GetComponent<GUITexture>().texture.width, 1f);
			}
			else if (ScaleType == eAnControlScaleType.SCALEBYHEIGHT){
				transform.localScale = new Vector3(scale*Screen.height/Screen.width *GetComponent<GUITexture>().texture.width/GetComponent<GUITexture>().texture.height, scale , 1f);
			}
		}
		else{
			// Without a GUITexture the element is made square in pixels instead.
			if (ScaleType == eAnControlScaleType.SCALEBYWIDTH){
				transform.localScale = new Vector3(scale, scale*Screen.width/Screen.height, 1f);
			}
			else if (ScaleType == eAnControlScaleType.SCALEBYHEIGHT){
				transform.localScale = new Vector3(scale*Screen.height/Screen.width, scale , 1f);
			}
		}

		if (Align == eAnControlAlign.LEFT){
			transform.localPosition = new Vector3(transform.localScale.x/2 + Offset, transform.localPosition.y, transform.localPosition.z);
		}
		else if (Align == eAnControlAlign.RIGHT){
			transform.localPosition = new Vector3(-(transform.localScale.x/2 + Offset)+1f, transform.localPosition.y, transform.localPosition.z);
		}

		if (VAlign == eAnControlVAlign.TOP){
			transform.localPosition = new Vector3(transform.localPosition.x, 1f-transform.localScale.y/2-VOffset, transform.localPosition.z);
		}
		else if (VAlign == eAnControlVAlign.BOTTOM){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localScale.y/2+VOffset, transform.localPosition.z);
		}
		
        float areax = Screen.width * transform.localScale.x;
        float areay = Screen.height * transform.localScale.y;
        // Each positive OverrideArea component replaces that axis of the area with a fraction of
        // the screen; zero keeps the size taken from localScale.
        if (OverrideArea != Vector2.zero){
        	if (OverrideArea.x > 0f){
        		areax = Screen.width*OverrideArea.x;
        	}
        	if (OverrideArea.y > 0f){
        		areay = Screen.height*OverrideArea.y;
        	}
        }
		// Both rectangles are centered on the world position mapped to pixels; rectScreen reuses
		// rect's size, so they hold the same values.
		rect = new Rect(Screen.width*transform.position.x - areax/2, Screen.height*transform.position.y - areay/2, areax, areay);
		rectScreen = new Rect(Screen.width*transform.position.x - rect.width/2, Screen.height*transform.position.y - rect.height/2, rect.width, rect.height);
	}
	
    protected override void OnEnable()
    {
        base.OnEnable();
        // GetComponentsInChildren also returns this object's own GUITexture but skips inactive
        // children.
        GUITexture[] childTextures = GetComponentsInChildren<GUITexture>();
        foreach (GUITexture childTexture in childTextures)
        {
            childTexture.enabled = true;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GUITexture[] childTextures = GetComponentsInChildren<GUITexture>();
        foreach (GUITexture childTexture in childTextures)
        {
            childTexture.enabled = false;
        }

    }
	public override void GotFocus (){
		base.GotFocus ();
		if (GetComponent<GUITexture>() != null){
			GetComponent<GUITexture>().texture = textureOn;
		}
	}

	public override void LostFocus (){
		base.LostFocus ();
		if (GetComponent<GUITexture>() != null){
			GetComponent<GUITexture>().texture = textureNormal;
		}
	}

}
