// Stand-in for the NGUI user-interface plug-in: UISprite.
public class UISprite : UIWidget
{
}
