// Stand-in for the Unity engine: one clip of an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float time;
		public float length;
		public WrapMode wrapMode;
		public int layer;
	}
}
