// Stand-in for the Unity engine: there is no speaker; playing says so on the console, and a source
// counts as playing for its clip's length.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float startedAt = float.NegativeInfinity;

		public bool isPlaying { get { return clip != null && Time.time - startedAt < clip.length; } }

		public void Play()
		{
			startedAt = Time.time;
			System.Console.WriteLine("[Audio] play " + (clip != null ? clip.name : "nothing") + " on " + name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			System.Console.WriteLine("[Audio] play " + (clip != null ? clip.name : "nothing") + " at " + position + " volume " + volume.ToString("0.##"));
		}
	}
}
