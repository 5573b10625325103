// Stand-in for the Google Play expansion-file downloader plug-in. The expansion folder comes from
// the STRIKER_EXPANSION_PATH setting (null when unset, as without external storage).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }

	public static string GetExpansionFilePath()
	{
		string path = System.Environment.GetEnvironmentVariable("STRIKER_EXPANSION_PATH");
		return string.IsNullOrEmpty(path) ? null : path;
	}

	/// <summary>The main OBB file (main.*.obb) in the folder, or null when it is not there.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (!Directory.Exists(expansionFilePath))
			return null;
		string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
		return files.Length > 0 ? files[0] : null;
	}

	public static void FetchOBB() { Debug.Log("[GooglePlayDownloader] expansion download started"); }
}
