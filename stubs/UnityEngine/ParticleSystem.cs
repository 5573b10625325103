// Stand-in for the Unity engine: a particle effect that is playing or not, with a particle count.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }

		public void Play()
		{
			isPlaying = true;
			particleCount = 1;
		}

		public void Stop() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
	}
}
