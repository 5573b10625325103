// Stand-in for the Unity engine: something drawn, which can be hidden, with its material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void OnCloned() { material = new Material(); }
	}
}
