using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void GlobeExplodesTheDestroyedShipsThenTurnsToTheLastSelectedOne()
	{
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
		PlayerPrefs.SetString("spaceshiplist_cache", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "spaceshiplist.json")));
		PlayerPrefs.SetInt("lastSelectedID", 23);
		List<string> events = new List<string>();
		List<float> times = new List<float>();
		Action<int, bool> changed = (index, alive) => { events.Add(index + " " + alive); times.Add(Time.time); };
		EarthOrbit.cityChanged += changed;
		try
		{
			EarthOrbit orbit = Scenes.BuildMainMenu();
			Transform cam = GameObject.Find("Main Camera").transform;
			bool shook = false;
			string output = Output(() =>
			{
				for (int i = 0; i < 150; i++)
				{
					Runtime.Frame();
					shook |= cam.position != new Vector3(0, 0, -3);
				}
			});

			// Alive ships by coordx: 16, 14, 18, 23; the destroyed one is 24.
			Assert.Equal(new[] { "0 False", "3 True" }, events);
			Assert.True(times[1] - times[0] >= 1.2f);
			Transform dead = SpaceshipLoader.getOrderedDeadList()[0].obj.transform;
			Transform fill2 = dead.GetChild(0).GetChild(0);
			Assert.False(fill2.renderer.enabled);
			Assert.False(dead.GetComponent<LineRenderer>().enabled);
			Assert.True(fill2.FindChild("exp").particleSystem.isPlaying);
			Assert.False(fill2.FindChild("smoke").particleSystem.isPlaying);
			Assert.Contains("[Audio] play explosion", output);
			Assert.True(shook);
			Assert.Equal(new Vector3(0, 0, -3), cam.position);
			Assert.Equal(new List<int> { 7 }, orbit.menu.powersToShow);
			Assert.Equal(23, PlayerPrefs.GetInt("lastSelectedID"));
			Assert.True((SpaceshipLoader.getOrderedList()[3].obj.transform.position - new Vector3(0, 0, -1)).magnitude < 0.05f);
		}
		finally
		{
			EarthOrbit.cityChanged -= changed;
		}
	}

	static ProgressBar Bar(string name, Transform parent)
	{
		ProgressBar bar = Add<UIProgressBar>(name, parent).gameObject.AddComponent<ProgressBar>();
		bar.infoLabels = new[] { Add<UILabel>(name + "Label", bar.transform) };
		return bar;
	}

	static MyWindow Window()
	{
		UISprite sprite = Add<UISprite>("window");
		Transform w = sprite.transform;
		MyWindow win = sprite.gameObject.AddComponent<MyWindow>();
		win.title = Add<UILabel>("title", w);
		win.requiredVict = Add<UILabel>("required", w);
		win.currentVict = Add<UILabel>("current", w);
		win.loses = Add<UILabel>("loses", w);
		win.difficulty = Add<UILabel>("difficulty", w);
		win.poweruptounlock = Add<UILabel>("power", w);
		win.samsung = Add<UILabel>("samsung", w);
		win.ask_help = Add<UILabel>("help", w);
		win.unlock_ratio = Add<UILabel>("ratio", w);
		win.iconPowerup = Add<UISprite>("icon", w);
		win.face = Add<UISprite>("face", w);
		win.difficulty_stars = Add<UISprite>("stars", w);
		win.sharebutton = Add<UIButton>("share", w);
		win.human_progress_ufo = Bar("human", w);
		win.alien_progress_ufo = Bar("alien", w);
		sprite.gameObject.SetActive(true);
		Runtime.Frame();
		return win;
	}

	static SpaceShipData Ship(int needed, int wins, int losses, int power)
	{
		return new SpaceShipData { victories_needed = needed, victories_current = wins, looses_current = losses, victories_samsung = 40,
			difficulty_level = 7, powerup = power, victories_to_unlock_powerup = 6 };
	}

	[Fact]
	public void ShipWindowShowsTheShipsProgressAndPower()
	{
		MyWindow win = Window();
		win.fillInfo(Ship(5, 4, 1, 3));

		Assert.Equal("Net wins to destroy the ship: 3/5", win.requiredVict.text);
		Assert.Equal("Victories: 4", win.currentVict.text);
		Assert.Equal("Losses: 1", win.loses.text);
		Assert.Equal("Galaxy victories: 40", win.samsung.text);
		Assert.Equal("star_3", win.difficulty_stars.spriteName);
		Assert.Equal("Warp Speed", win.poweruptounlock.text);
		Assert.Equal("power_3", win.iconPowerup.spriteName);
		Assert.Equal("cris", win.face.spriteName);
		Assert.Equal("Net wins to unlock the power: 3/6", win.unlock_ratio.text);
		Assert.Equal(0.6f, win.human_progress_ufo.GetComponent<UIProgressBar>().value, 3);
		Assert.Equal("40%", win.alien_progress_ufo.infoLabels[0].text);

		int clicks = 0;
		win.addOnClick(new EventDelegate(() => clicks += 10));
		win.addOnClick(new EventDelegate(() => clicks++));
		win.sharebutton.gameObject.SendMessage("OnClick");
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void ShipWindowBranches()
	{
		MyWindow win = Window();
		win.fillInfo(Ship(-1, 9, 2, 3));
		Assert.Equal("Net wins to destroy the ship: 7/?", win.requiredVict.text);
		Assert.Equal("POWER UNLOCKED", win.unlock_ratio.text);
		Assert.Equal(Color.yellow, win.unlock_ratio.color);
		Assert.Equal(0f, win.human_progress_ufo.GetComponent<UIProgressBar>().value);

		win.fillInfo(Ship(5, 1, 0, 0));
		Assert.Equal(string.Empty, win.face.spriteName);
		Assert.False(win.unlock_ratio.gameObject.activeSelf);
	}

	[Fact]
	public void ProgressBarMovesIn5PercentStepsAndLabelsTheExactPercent()
	{
		ProgressBar bar = Bar("bar", null);
		bar.gameObject.SetActive(true);
		bar.SetPercent(0.37f);
		Assert.Equal(0.35f, bar.GetComponent<UIProgressBar>().value, 4);
		Assert.Equal("37%", bar.infoLabels[0].text);
	}

	[Fact]
	public void WindowFadesOutThenIn()
	{
		MyWindow win = Window();
		UISprite sprite = win.GetComponent<UISprite>();
		win.fadeOutThenIn(2f);
		Runtime.Run(0.25f, 0.05f);
		Assert.Equal(0.5f, sprite.alpha, 3);
		Runtime.Run(0.25f, 0.05f);
		Assert.Equal(0f, sprite.alpha, 3);
		Runtime.Run(0.55f, 0.05f);
		Assert.Equal(1f, sprite.alpha, 3);
		Runtime.Run(0.5f, 0.05f);
		Assert.Equal(1f, sprite.alpha, 3);
	}

	[Fact]
	public void SelectorGrowsTheCurrentMarkerAndShrinksTheOthers()
	{
		BoletesSwipe swipe = Add<BoletesSwipe>("markers");
		UISprite[] markers = Enumerable.Range(0, 3).Select(i => Add<UISprite>("marker" + i, swipe.transform)).ToArray();
		markers[0].transform.localScale = swipe.toScale;
		swipe.orbit = Add<EarthOrbit>("globe");
		swipe.orbit.currentShip = 1;
		swipe.swipe_sound = new AudioClip("swipe", 0.3f);
		swipe.gameObject.SetActive(true);

		string output = Output(() => { swipe.changed(); Runtime.Run(0.1f, 0.05f); });
		Assert.Contains("[Audio] play swipe", output);
		Assert.Equal(1.2f, markers[1].transform.localScale.x, 3);
		Runtime.Run(0.15f, 0.05f);
		Assert.Equal(swipe.toScale, markers[1].transform.localScale);
		Assert.Equal(Vector3.one, markers[0].transform.localScale);
		Assert.Equal(Vector3.one, markers[2].transform.localScale);
	}

	[Fact]
	public void OrbitCameraFollowsTheDragGlidesClampsAndSpins()
	{
		CameraOrbit orbit = Add<CameraOrbit>("camera");
		orbit.target = Scenes.Make("target").transform;
		Runtime.Frame();
		orbit.gameObject.SetActive(true);
		Runtime.Frame();

		Input.mousePosition = new Vector3(100, 300);
		Input.SetMouseButton(0, true);
		Runtime.Frame();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(100 + 32 * i, 300 - 100 * i);
			Runtime.Frame();
		}
		// 320 px of a 1280 px screen at 250 degrees per width.
		Assert.Equal(62.5f, orbit.transform.eulerAngles.y, 1);
		Assert.Equal(80f, orbit.transform.eulerAngles.x, 1);
		Assert.Equal(10f, orbit.transform.position.magnitude, 2);

		Input.SetMouseButton(0, false);
		Runtime.Run(0.5f);
		Assert.True(orbit.transform.eulerAngles.y > 70f);

		Runtime.Run(10f);
		float y = orbit.transform.eulerAngles.y;
		GameObject ship = Scenes.Make("ship");
		orbit.rotateTo(new SpaceShipData { obj = ship });
		Runtime.Run(1f);
		Assert.Equal(Mathf.Repeat(y - 50f, 360f), orbit.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void UserProfileShowsTheRecordsAndThePowersInfo()
	{
		UserUI user = Add<UISprite>("user").gameObject.AddComponent<UserUI>();
		Transform t = user.transform;
		user.labelTotalPunt = Add<UILabel>("points", t);
		user.labelLosses = Add<UILabel>("losses", t);
		user.labelVictories = Add<UILabel>("victories", t);
		user.labelDraws = Add<UILabel>("draws", t);
		user.labelDestroyed = Add<UILabel>("destroyed", t);
		user.labelShare = Add<UILabel>("share", t);
		user.panelInfo = Add<UIPanel>("_pInfo", t);
		user.panelPowers = Add<UIPanel>("_pPowers", t);
		UIButton[] powers = new[] { 2, 3, 7 }.Select(id => Add<UIButton>("_bPower" + id, user.panelPowers.transform)).ToArray();
		user.backButton = Add<UIButton>("back", t);
		user.labelPowerInfo = Add<UILabel>("powerName", t);
		user.spriteIcon = Add<UISprite>("icon", t);
		user.spriteFace = Add<UISprite>("face", t);
		user.labelDes = Add<UILabel>("description", t);
		user.gameObject.SetActive(true);
		Runtime.Frame();
		PlayerPrefs.SetInt("points", 120);
		PlayerPrefs.SetInt("SpaceShipsHelpedDestroyed", 2);
		WebConnection.powerups_unlocked.AddRange(new[] { 2, 7 });
		Input.joystickNames = new[] { "pad" };

		user.Fill();
		Assert.Equal("Points: 120", user.labelTotalPunt.text);
		Assert.Equal("Ships destroyed: 2", user.labelDestroyed.text);
		Assert.Equal(new[] { true, false, true }, powers.Select(b => b.isEnabled));

		UICamera.selectedObject = powers[0].gameObject;
		user.PowerClicked();
		Assert.Equal(1, user.state);
		Assert.False(user.panelPowers.gameObject.activeSelf);
		Assert.Equal("Automatic Dribbling", user.labelPowerInfo.text);
		Assert.Equal("messi", user.spriteFace.spriteName);
		Assert.Equal("power_2", user.spriteIcon.spriteName);
		Assert.Equal("Dribbles past every rival on his own. Lasts 7 s, recharges in 20 s.", user.labelDes.text);
		Assert.Same(user.backButton.gameObject, UICamera.selectedObject);

		user.closeInfo();
		Assert.Equal(0, user.state);
		Assert.True(user.panelPowers.gameObject.activeSelf);
		Assert.Same(powers[0].gameObject, UICamera.selectedObject);
	}

	[Fact]
	public void NewsPanelShowsTheItemOpensItsLinkAndScrollsWithTheStick()
	{
		NewsController news = Add<NewsController>("news");
		Transform t = news.transform;
		news.scroll = Add<UIScrollView>("scroll", t);
		news.scroll.scrollHeight = 100;
		news.labelDes = Add<UILabel>("text", t);
		news.labelTitle = Add<UILabel>("title", t);
		news.labelButton = Add<UILabel>("buttonLabel", t);
		news.spriteButton = Add<UISprite>("button", t);
		news.backButton = Scenes.Make("back", t);
		news.picture = Add<UITexture>("picture", t);
		news.default_text = new Texture2D(8, 8);
		news.gameObject.SetActive(true);
		Runtime.Frame();

		news.setText("NEWS", "No link", "", false, "", "GO");
		Assert.False(news.spriteButton.gameObject.activeSelf);
		Assert.Same(news.default_text, news.picture.mainTexture);
		Assert.Equal("NEWS", news.labelTitle.text);

		string picture = new System.Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "strikerGui", "flecha4.png")).AbsoluteUri;
		news.setText("NEWS", "With link", "http://example.org/news", true, picture, "GO");
		for (int i = 0; i < 100 && news.picture.mainTexture == news.default_text; i++)
		{
			System.Threading.Thread.Sleep(10);
			Runtime.Frame();
		}
		Assert.True(news.spriteButton.gameObject.activeSelf);
		Assert.Equal(64, news.picture.mainTexture.width);
		Assert.Contains("OpenURL http://example.org/news", Output(news.GoAheadButtonClicked));

		Input.joystickNames = new[] { "pad" };
		Input.SetAxis("Y_0", 1f);
		Runtime.Run(0.25f, 0.05f);
		Assert.Equal(50f, news.scroll.transform.localPosition.y, 2);
		Runtime.Run(1f);
		Assert.Equal(100f, news.scroll.transform.localPosition.y, 2);
	}
}
