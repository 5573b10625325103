// Stand-in for the Unity engine: how a GUI element is drawn.
namespace UnityEngine
{
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
}
