// Stand-in for the NGUI interface kit: a widget showing one sprite of an atlas, by name.
public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
