// Stand-in for the Unity engine: the quality level in use.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index)
		{
			level = index;
			System.Console.WriteLine("[QualitySettings] level " + index);
		}
	}
}
