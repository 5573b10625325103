// Stand-in for the Unity engine: a screen-space texture component.
namespace UnityEngine
{
	public class GUITexture : Behaviour { }
}
