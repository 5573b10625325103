// Stand-in for the Unity engine: one finger on the screen, as the host sets it.
namespace UnityEngine
{
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
	}
}
