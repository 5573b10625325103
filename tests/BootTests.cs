using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	/// <summary>
	/// Single throws on zero or several labels, so every caller also checks that exactly one label
	/// was drawn.
	/// </summary>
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
		// The menu must leave a non-empty cached list after its first frame; a later test reads
		// this cache when no server answers.
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("spaceshiplist_cache"));
	}
}

public class BootRuleTests : GameTest
{
	/// <summary>
	/// Tier boundaries: 1280 still gives 1, 1281 gives 2. The font scales from 24 px at 800 wide,
	/// so 1280 gives RoundToInt(38.4) = 38.
	/// </summary>
	[Theory]
	[InlineData(800, 0)]
	[InlineData(1280, 1)]
	[InlineData(1281, 2)]
	public void IntroPicksTheQualityTierByScreenWidth(int width, int level)
	{
		Screen.width = width;
		Intro intro = Add<Intro>("Intro");
		intro.gui = new GUIStyle();
		intro.gameObject.SetActive(true);
		Runtime.Frame();

		Assert.Equal(level, QualitySettings.GetQualityLevel());
		Assert.Equal(Mathf.RoundToInt(width * 24f / 800f), intro.gui.fontSize);
	}

	[Fact]
	public void IntroUsesTheUnicodeFontForALocaleThatNeedsIt()
	{
		// The locale is stored before the intro is activated, so its first frame already picks the
		// font.
		PlayerPrefs.SetString("locale", "zh");
		Intro intro = Add<Intro>("Intro");
		intro.gui = new GUIStyle();
		intro.gameObject.SetActive(true);
		Runtime.Frame();

		Assert.NotNull(intro.gui.font);
		Assert.Same(ChineseFontLoader.GetInstance().font_unicode, intro.gui.font);
	}

	/// <summary>
	/// Returns the only drawn label, or "no label", then a newline and the console output. A second
	/// label makes SingleOrDefault throw.
	/// </summary>
	static string Downloader()
	{
		GPlayDownloader d = Add<GPlayDownloader>("GPlayDownloader");
		d.style = new GUIStyle();
		string output = Output(() =>
		{
			d.gameObject.SetActive(true);
			Runtime.Frame();
		});
		GUI.Drawn label = GUI.drawn.SingleOrDefault(x => x.kind == "Label");
		return (label == null ? "no label" : label.text) + "\n" + output;
	}

	[Fact]
	public void ExpansionCheckStartsTheDownloadWhenTheMainFileIsMissing()
	{
		Application.platform = RuntimePlatform.Android;
		string folder = Directory.CreateTempSubdirectory().FullName;
		// The lookup goes to a new empty folder, so no data file is found until one is written
		// below.
		System.Environment.SetEnvironmentVariable("STRIKER_EXPANSION_PATH", folder);

		string shown = Downloader();
		Assert.StartsWith("Missing data file. Try again later.", shown);
		Assert.Contains("download started", shown);
		// The intro waits, so the message stays.
		Intro intro = Add<Intro>("Intro");
		intro.gui = new GUIStyle();
		intro.gameObject.SetActive(true);
		Runtime.Run(1f);
		// An empty level name means the intro loaded nothing during that second.
		Assert.Equal(string.Empty, Application.loadedLevelName);

		Runtime.Reset();
		// The platform is set again after the reset, so the second check also runs as Android.
		Application.platform = RuntimePlatform.Android;
		File.WriteAllText(Path.Combine(folder, "main.1.com.game.obb"), "data");
		// With the file present, the check draws no label.
		Assert.StartsWith("no label", Downloader());
	}

	[Fact]
	public void ExpansionCheckReportsMissingStorageAndEscapeQuits()
	{
		Application.platform = RuntimePlatform.Android;
		// Escape is held before the check starts, so its first frame already sees the key.
		Input.SetKey(KeyCode.Escape, true);
		string shown = Downloader();
		Assert.StartsWith("External storage not available", shown);
		Assert.Contains("Quit", shown);
	}

	[Fact]
	public void ExpansionCheckShowsNothingOffAndroid()
	{
		Assert.StartsWith("no label", Downloader());
	}

	[Fact]
	public void LabelsTakeTheLiteralsLoadedFromTheWebDuringTheNextSecond()
	{
		UILabel label = Add<UILabel>("label");
		label.text = "loading";
		label.gameObject.AddComponent<LabelLocalization>();
		label.gameObject.SetActive(true);
		Runtime.Run(1.5f);
		Assert.Equal("LOADING...", label.text);

		// No server: the list and its labels come from the cache.
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
		// The cached JSON holds empty lists. Its custom_labels map the key "loading" to the text
		// that the label must show next.
		PlayerPrefs.SetString("spaceshiplist_cache", "{\"spaceships\":[],\"destroyed\":[],\"powerups\":[],\"date\":\"x\",\"custom_labels\":{\"loading\":\"LOADING THE GALAXY\"}}");
		WebConnection.loadSpaceshipData(null);
		Runtime.Frame();
		Assert.Equal("LOADING THE GALAXY", label.text);

		// Once the window after the load has passed, later literal changes no longer reach the
		// label.
		Runtime.Run(1.5f);
		LocaleManager.setLiteral("loading", "changed later");
		Runtime.Frame();
		Assert.Equal("LOADING THE GALAXY", label.text);
	}

	[Fact]
	public void LiteralsFillTheirPlaceholdersAndUnknownKeysStayAsTheyAre()
	{
		// Placeholder values come as name/value pairs after the key.
		Assert.Equal("Net wins to unlock the power: 3/6", LocaleManager.getLiteral("unlock_ratio", "n", "3/6"));
		Assert.Equal("Dribbles past every rival on his own. Lasts 7 s, recharges in 20 s.",
			LocaleManager.getLiteral("power_description_2", "d", "7", "r", "20"));
		// An unknown key comes back unchanged, and its arguments are ignored.
		Assert.Equal("no_such_key", LocaleManager.getLiteral("no_such_key", "n", "1"));
	}

	[Fact]
	public void OffersGateInputAndStartTheSessionOncePerRun()
	{
		// The intro loads main_menu, which has its own offers object.
		Scenes.BuildIntro();
		Runtime.Frame();
		// From here on, requests go to a loopback port where no server answers.
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
		Scenes.BuildMainMenu();
		Runtime.Frame();
		// The intro ran first, yet the session has started only once.
		Assert.Equal(4, Offers.registrations.Count);
		Assert.Equal(1, Offers.sessionsStarted);

		// Input stays off from the release until the close.
		Offers.Notify(Offers.OffersCallbackIdentifier.OC_OFFERS_RELEASED, "released");
		Assert.False(OffersManager.inputEnabled);
		Offers.Notify(Offers.OffersCallbackIdentifier.OC_OFFERS_CLOSED, "closed");
		Assert.True(OffersManager.inputEnabled);
	}

	[Fact]
	public void DeviceCheckLogsTheResultJsonWithoutDecodingAnything()
	{
		Add<TestCrypt>("TestCrypt").gameObject.SetActive(true);
		string output = Output(() => Runtime.Frame());

		// Brand and version come out as empty strings.
		Assert.Contains("{\"country\":\"USA\",\"user_score\":\"10\",\"alien_score\":\"3\",\"match_length\":\"00:05:00\",\"mobile_brand\":\"\",\"mobile_version\":\"\"}", output);
		Assert.Contains("json enc = ", output);
		// The result is logged as an empty line.
		Assert.Contains("result = \n", output);
	}
}
