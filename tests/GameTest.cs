using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: an empty scene, PlayerPrefs in a file of their own, the English literals and
/// the game's shared state as at start.
/// </summary>
public abstract class GameTest
{
	[DllImport("libc")] static extern int dup(int fd);
	[DllImport("libc")] static extern int dup2(int fd, int fd2);
	[DllImport("libc")] static extern int close(int fd);

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("STRIKER_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "striker-tests", "prefs.json"));
		Environment.SetEnvironmentVariable("STRIKER_EXPANSION_PATH", null);
		Runtime.Reset();
		PlayerPrefs.DeleteAll();
		LocaleManager.loadCurrentLocale();
		WebConnection.init();
		GlobalData.pauseState = false;
		GPlayDownloader.downloading = false;
		GlobalData.forceBall = 0;
		AudioController.paused = false;
		UICamera.selectedObject = null;
	}

	/// <summary>
	/// What the action writes on standard output: the logs and the native match logic's lines.
	/// </summary>
	protected static string Output(Action action)
	{
		string file = Path.GetTempFileName();
		TextWriter console = Console.Out;
		console.Flush();
		int saved = dup(1);
		// The test runner may have its own Console.Out; write straight to descriptor 1 instead.
		Console.SetOut(new StreamWriter(new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle((System.IntPtr)1, false), FileAccess.Write)) { AutoFlush = true });
		using (FileStream f = new FileStream(file, FileMode.Open, FileAccess.Write))
			dup2((int)f.SafeFileHandle.DangerousGetHandle(), 1);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
			dup2(saved, 1);
			close(saved);
		}
		return File.ReadAllText(file);
	}

	protected static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Scenes.Add<T>(name, parent);
	}

	protected static Touch Touching(TouchPhase phase, float x, Vector2 delta = default(Vector2), float dt = 0.01f)
	{
		return new Touch { phase = phase, position = new Vector2(x, 300), deltaPosition = delta, deltaTime = dt };
	}
}
