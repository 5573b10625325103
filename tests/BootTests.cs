using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	static string Label()
	{
		return GUI.drawn.Single(d => d.kind == "Label").text;
	}

	[Fact]
	public void IntroLoadsTheMenuAndDrawsTheLocalizedLabel()
	{
		Scenes.BuildIntro();
		string output = Output(() => Runtime.Frame());

		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal("LOADING...", Label());
		Assert.Contains("page view", output);
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("spaceshiplist_cache"));
	}
}
