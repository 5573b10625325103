// Stand-in for the NGUI interface kit: a widget showing a texture.
public class UITexture : UIWidget
{
	public UnityEngine.Texture mainTexture;
}
