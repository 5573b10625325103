// Stand-in for the Unity engine: platform, levels, URLs and quitting. LoadLevel records the level
// and empties the scene at the end of the frame; the host builds the new level.
namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; private set; }
		public static bool isLoadingLevel { get; private set; }

		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			loadedLevelName = string.Empty;
			isLoadingLevel = false;
		}

		public static void LoadLevel(string name)
		{
			System.Console.WriteLine("[Application] LoadLevel " + name);
			loadedLevelName = name;
			isLoadingLevel = true;
		}

		internal static void EndFrame()
		{
			if (!isLoadingLevel)
				return;
			isLoadingLevel = false;
			foreach (GameObject go in Runtime.objects.ToArray())
				Object.Destroy(go);
			Time.timeSinceLevelLoad = 0f;
		}

		public static void OpenURL(string url) { System.Console.WriteLine("[Application] OpenURL " + url); }
		public static void Quit() { System.Console.WriteLine("[Application] Quit"); }
	}
}
