using UnityEngine;

public class GPlayDownloader : MonoBehaviour
{
	bool error_storage_exists = false;
	string error_storage_message = string.Empty;
	public GUIStyle style;

	bool correct = true;
	public static bool downloading = false;
	public static bool downloader = true;

	void Awake()
	{
		// "Runs on Android" is just a handy wrapper around the compilation #defines for Android/iPhone/etc.
		if(GooglePlayDownloader.RunningOnAndroid() && downloader)
		{
			// Before doing anything, check to see if the expansion files ARE already present on the device.
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath == null)
			{
				// if external storage is not available
				error_storage_exists = true;
				error_storage_message = "External storage not available";
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				if (mainPath == null)
				{
					// No main OBB is present, so the download starts and the message shows.
					downloading = true;
					GooglePlayDownloader.FetchOBB();
				}
			}
		}
	}

	void Start()
	{
		correct = true;
		// Font scales with width; 24 points at 800 pixels wide.
		style.fontSize = (int)(Mathf.Round(Screen.width * 24.0f / 800.0f));

		if(GooglePlayDownloader.RunningOnAndroid() && downloader)
		{
			// Before doing anything, check to see if the expansion files ARE already present on the device.
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath == null)
			{
				// if external storage is not available
				correct = false;
				error_storage_message = "External storage not available";
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				if (mainPath == null)
				{
					correct = false;
					error_storage_message = "Missing data file. Try again later.";
				}
			}
		}

		// downloading stays true only when the data check failed, keeping the error label shown.
		downloading = true;
		if(correct)
			downloading = false;

	}

	void OnGUI()
	{
		if (downloading)
		{
			GUI.depth = 1;
			if(!correct)
			{
				GUI.Label(new Rect(0, Screen.height*0.8f, Screen.width, Screen.height*0.1f),error_storage_message, style);
			}
			else
			{
				downloading = false;
			}

			// On Android the back key quits while the error is shown.
			if(Application.platform==RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) 
				Application.Quit();
		}

	}

}
