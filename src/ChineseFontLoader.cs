using UnityEngine;

/// <summary>
/// Loads the font with the letters of the unicode languages once, on first use.
/// </summary>
public class ChineseFontLoader
{
	static ChineseFontLoader instance;

	public Font font_unicode;

	public static ChineseFontLoader GetInstance()
	{
		if (instance == null)
		{
			instance = new ChineseFontLoader();
			instance.font_unicode = (Font)Resources.Load("fonts/unicode", typeof(Font));
		}
		return instance;
	}
}
