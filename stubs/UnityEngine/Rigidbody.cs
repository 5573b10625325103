// Stand-in for the Unity engine: a physics body; only its rotation lock is used.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}
}
