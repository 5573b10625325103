// Stand-in for the Unity engine: the background of a GUI style.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}
}
