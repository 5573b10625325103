/*
 * Drives the main menu, the orbit camera, the user profile and the news panel through simulated
 * frames, touches, mouse and joystick input, then checks what each shows. Menu seeds PlayerPrefs
 * with the selected ship, its wins and a cached ship list, sends every web request to a local port
 * with no server behind it so the list comes from the cache, and builds the main_menu scene. Swipe
 * plays a two-frame horizontal touch and lets 0.1 s run. The tests read static state shared with
 * the code under test: PlayerPrefs, the SpaceshipLoader and WebConnection lists, Input and
 * UICamera.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>The main_menu scene with the ship list of the server stand-in, from the cache, the
	/// given ship last selected and won so many times here.</summary>
	static MainMenu Menu(int selected, int wins)
	{
		// Both keys are written before the scene is built so the menu sees them when it starts.
		PlayerPrefs.SetInt("lastSelectedID", selected);
		PlayerPrefs.SetInt("ship_vict_" + selected, wins);
		// Every web request goes through a proxy on a local port where no server runs, so the list
		// cannot be fetched and the cache written next is used.
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
		// spaceshiplist.json is read from the test output folder, next to the test assembly.
		PlayerPrefs.SetString("spaceshiplist_cache", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "spaceshiplist.json")));
		InputManager.initInputManager(0.2f);
		return Scenes.BuildMainMenu().menu;
	}

	/// <summary>
	/// A Began touch at x 600 is followed one frame later by a Moved touch dx pixels away with
	/// delta (dx, 0), so a negative dx is a swipe to the left. Touches are then cleared and 0.1 s
	/// runs so the menu can start its transition.
	/// </summary>
	static void Swipe(float dx)
	{
		Input.touches = new[] { Touching(TouchPhase.Began, 600) };
		Runtime.Frame();
		Input.touches = new[] { Touching(TouchPhase.Moved, 600 + dx, new Vector2(dx, 0)) };
		Runtime.Frame();
		Input.touches = new Touch[0];
		Runtime.Run(0.1f);
	}

	[Fact]
	public void MenuExplodesTheDestroyedShipsShowsEachShipInItsWindowSwipesAndShowsTheNews()
	{
		// Ship 23 is selected and has 3 wins.
		MainMenu menu = Menu(23, 3);
		MyWindow win = menu.window;
		List<string> events = new List<string>();
		List<float> times = new List<float>();
		// Each event records the ship index, its alive flag and the window title at that moment,
		// plus Time.time, so both the order and the gap can be checked.
		Action<int, bool> changed = (index, alive) => { events.Add(index + " " + alive + " " + win.title.text); times.Add(Time.time); };
		// cityChanged is static, so the handler is removed in the finally block and later tests
		// never call it.
		EarthOrbit.cityChanged += changed;
		try
		{
			EarthOrbit orbit = menu.orbit;
			Transform cam = GameObject.Find("Main Camera").transform;
			bool shook = false;
			// Output captures what is printed during the 150 frames, including the audio lines.
			string output = Output(() =>
			{
				for (int i = 0; i < 150; i++)
				{
					Runtime.Frame();
					// shook turns true if the camera leaves its rest position on any frame; the
					// later check proves it returned there.
					shook |= cam.position != new Vector3(0, 0, -3);
				}
			});

			// Alive ships by coordx: 16, 14, 18, 23; the destroyed one is 24.
			Assert.Equal(new[] { "0 False BRAZIL", "3 True CHINA" }, events);
			// At least 1.2 s separates the destroyed ship's event from the selected ship's.
			Assert.True(times[1] - times[0] >= 1.2f);
			Transform dead = SpaceshipLoader.getOrderedDeadList()[0].obj.transform;
			// The first grandchild of the destroyed ship carries the renderer, hidden after the
			// blast, and the exp and smoke particle children.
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
			// Index 3 in the ordered list is ship 23, which must end within 0.05 of (0, 0, -1).
			Assert.True((SpaceshipLoader.getOrderedList()[3].obj.transform.position - new Vector3(0, 0, -1)).magnitude < 0.05f);

			Assert.Equal("Net wins to destroy the ship: 3/4", win.requiredVict.text);
			Assert.Equal("Victories: 3", win.currentVict.text);
			Assert.Equal("Losses: 0", win.loses.text);
			Assert.Equal("Galaxy victories: 6", win.samsung.text);
			Assert.Equal("star_3", win.difficulty_stars.spriteName);
			Assert.Equal("Blending Shot", win.poweruptounlock.text);
			Assert.Equal("power_4", win.iconPowerup.spriteName);
			Assert.Equal("wulei", win.face.spriteName);
			Assert.Equal("POWER UNLOCKED", win.unlock_ratio.text);
			Assert.Equal(Color.yellow, win.unlock_ratio.color);
			// Three of four net wins fill the human bar to 0.75, and the alien label shows the
			// remaining 25%.
			Assert.Equal(0.75f, win.human_progress_ufo.GetComponent<UIProgressBar>().value, 3);
			Assert.Equal("25%", win.alien_progress_ufo.infoLabels[0].text);
			Assert.Equal(1f, win.GetComponent<UISprite>().alpha);
			Transform markers = menu.boletes.transform;
			// The marker at the selected index is scaled up and the others stay at one.
			Assert.Equal(menu.boletes.toScale, markers.GetChild(3).localScale);
			Assert.Equal(Vector3.one, markers.GetChild(0).localScale);

			Assert.Equal("THE ALIENS ARE BACK", menu.newsController.labelTitle.text);
			Assert.Equal("A new ship was seen over China.", menu.newsController.labelDes.text);
			Assert.Equal("READ MORE", menu.newsController.labelButton.text);
			Assert.False(menu.newsController.spriteButton.gameObject.activeSelf);
			Assert.Same(menu.newsController.default_text, menu.newsController.picture.mainTexture);
			// The shown news item, id 5, is recorded as read and the stored value starts with a
			// comma.
			Assert.Equal(",5", PlayerPrefs.GetString("news_read"));

			// A swipe to the left brings the next ship, past the last one the first: 16.
			float lowest = 1f;
			output = Output(() =>
			{
				// lowest tracks the window alpha over 30 frames, proving the window fades fully
				// out and back in while the ship changes.
				Swipe(-100);
				for (int i = 0; i < 30; i++)
				{
					Runtime.Frame();
					lowest = Mathf.Min(lowest, win.GetComponent<UISprite>().alpha);
				}
			});
			// Moving on from index 3 wraps to index 0, ship 16.
			Assert.Equal("0 True USA", events[2]);
			Assert.Equal(16, PlayerPrefs.GetInt("lastSelectedID"));
			Assert.True((SpaceshipLoader.getOrderedList()[0].obj.transform.position - new Vector3(0, 0, -1)).magnitude < 0.05f);
			Assert.Equal("Net wins to destroy the ship: 0/5", win.requiredVict.text);
			Assert.Equal(0f, lowest);
			Assert.Equal(1f, win.GetComponent<UISprite>().alpha);
			Assert.Contains("[Audio] play swipe", output);
			Assert.Equal(menu.boletes.toScale, markers.GetChild(0).localScale);
			Assert.Equal(Vector3.one, markers.GetChild(3).localScale);
		}
		finally
		{
			EarthOrbit.cityChanged -= changed;
		}
	}

	[Fact]
	public void SwipesWaitForTheExplosionsAndWrapAndTheWindowShowsEachShipAfresh()
	{
		// Ship 14, index 1 in the ordered list, is selected with 2 wins.
		MainMenu menu = Menu(14, 2);
		MyWindow win = menu.window;
		Runtime.Frame();
		// This swipe comes while the destroyed ship is still exploding, so the current ship stays
		// at 1 and the title still shows the destroyed ship.
		Swipe(-100);
		Assert.Equal(1, menu.orbit.currentShip);
		Assert.Equal("BRAZIL", win.title.text);

		// After 3 s the explosions are over and the window shows ship 14.
		Runtime.Run(3f);
		// 2 net wins of 3 needed: the bar moves in 5% steps, its label shows the exact percent.
		Assert.Equal("PORTUGAL", win.title.text);
		Assert.Equal(0.65f, win.human_progress_ufo.GetComponent<UIProgressBar>().value, 3);
		Assert.Equal("67%", win.human_progress_ufo.infoLabels[0].text);
		Assert.Equal(Color.yellow, win.unlock_ratio.color);

		// A swipe to the right goes back from index 1 to index 0, ship 16, which has no wins, so
		// the unlock line is white and shows 0/3.
		Swipe(100);
		Assert.Equal("USA", win.title.text);
		Assert.Equal("Net wins to unlock the power: 0/3", win.unlock_ratio.text);
		Assert.Equal(Color.white, win.unlock_ratio.color);

		// Ship 18, at index 2, loses its power; two swipes to the right reach it from index 0 by
		// way of index 3.
		SpaceshipLoader.getOrderedList()[2].powerup = 0;
		Swipe(100);
		Swipe(100);
		Assert.Equal("SPAIN", win.title.text);
		Assert.Equal("Net wins to destroy the ship: 0/?", win.requiredVict.text);
		Assert.Equal(string.Empty, win.face.spriteName);
		// With no power the unlock label is hidden, and the next ship must show it again.
		Assert.False(win.unlock_ratio.gameObject.activeSelf);

		Swipe(-100);
		Assert.Equal("CHINA", win.title.text);
		Assert.True(win.unlock_ratio.gameObject.activeSelf);

		// A fade in during a fade out ends at full alpha.
		Runtime.Run(1f);
		win.fadeOut(1f);
		Runtime.Run(0.3f);
		win.fadeIn(2f);
		Runtime.Run(2f);
		Assert.Equal(1f, win.GetComponent<UISprite>().alpha);

		// addOnClick keeps only the last delegate: clicks ends at 1, not 11.
		int clicks = 0;
		win.addOnClick(new EventDelegate(() => clicks += 10));
		win.addOnClick(new EventDelegate(() => clicks++));
		win.sharebutton.gameObject.SendMessage("OnClick");
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void OrbitCameraFollowsTheDragGlidesClampsAndSpins()
	{
		// The target is assigned first and the object is activated a frame later, so the camera
		// starts with a target.
		CameraOrbit orbit = Add<CameraOrbit>("camera");
		orbit.target = Scenes.Make("target").transform;
		Runtime.Frame();
		orbit.gameObject.SetActive(true);
		Runtime.Frame();

		// The drag starts at (100, 300), then moves 32 px right and 100 px down on each of 10
		// frames: 320 px sideways and 1000 px down.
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
		// The 1000 px downward drag is more than the pitch range allows, so the pitch stops at 80
		// degrees.
		Assert.Equal(80f, orbit.transform.eulerAngles.x, 1);
		Assert.Equal(10f, orbit.transform.position.magnitude, 2);

		Input.SetMouseButton(0, false);
		// After release the yaw keeps moving, past 70 degrees within 0.5 s.
		Runtime.Run(0.5f);
		Assert.True(orbit.transform.eulerAngles.y > 70f);

		// 10 s lets the glide die out before the tap below is tested.
		Runtime.Run(10f);
		float y = orbit.transform.eulerAngles.y;
		// A one-frame tap elsewhere does not glide.
		Input.mousePosition = new Vector3(900, 600);
		Input.SetMouseButton(0, true);
		Runtime.Frame();
		Input.SetMouseButton(0, false);
		Runtime.Run(1f);
		Assert.Equal(y, orbit.transform.eulerAngles.y, 1);

		// The yaw turns to the ship's side and stays there.
		GameObject ship = Scenes.Make("ship");
		ship.transform.position = new Vector3(1, 0, 0);
		// A ship on the +x side makes the camera yaw toward it: 50 degrees after 1 s, and 270
		// degrees once it settles.
		orbit.rotateTo(new SpaceShipData { obj = ship });
		Runtime.Run(1f);
		Assert.Equal(y + 50f, orbit.transform.eulerAngles.y, 0);
		Runtime.Run(5f);
		Assert.Equal(270f, orbit.transform.eulerAngles.y, 1);

		// A ship below the equator brings the pitch down, to its lower limit.
		ship.transform.position = new Vector3(0, -1, -1);
		orbit.rotateTo(new SpaceShipData { obj = ship });
		Runtime.Run(3f);
		// eulerAngles reports pitch in 0..360, so 340 is 20 degrees below the horizon.
		Assert.Equal(340f, orbit.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void UserProfileShowsTheRecordsAndThePowersInfo()
	{
		// UserUI sits on a UISprite object, and every label, panel and button is wired to it by
		// hand before it is activated.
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
		// The power buttons are named by id under the powers panel; with powers 2 and 7 unlocked,
		// Fill enables the first and third only.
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
		// PowerClicked reads the power from UICamera.selectedObject, here the button for power 2,
		// and switches to the info view, state 1.
		user.PowerClicked();
		Assert.Equal(1, user.state);
		Assert.False(user.panelPowers.gameObject.activeSelf);
		Assert.Equal("Automatic Dribbling", user.labelPowerInfo.text);
		Assert.Equal("messi", user.spriteFace.spriteName);
		Assert.Equal("power_2", user.spriteIcon.spriteName);
		Assert.Equal("Dribbles past every rival on his own. Lasts 7 s, recharges in 20 s.", user.labelDes.text);
		Assert.Same(user.backButton.gameObject, UICamera.selectedObject);

		// closeInfo returns to state 0, shows the powers panel again and gives selection back to
		// the power button that was opened.
		user.closeInfo();
		Assert.Equal(0, user.state);
		Assert.True(user.panelPowers.gameObject.activeSelf);
		Assert.Same(powers[0].gameObject, UICamera.selectedObject);
	}

	[Fact]
	public void NewsPanelOpensItsLinkLoadsItsPictureAndScrollsWithTheStick()
	{
		NewsController news = Menu(16, 0).newsController;
		Runtime.Frame();

		// The picture is a local PNG given as a file URI.
		string picture = new System.Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "strikerGui", "flecha4.png")).AbsoluteUri;
		news.setText("NEWS", "With link", "http://example.org/news", true, picture, "GO");
		// The picture loads asynchronously, so the loop sleeps and steps frames, at most 100
		// times, until the default texture is replaced.
		for (int i = 0; i < 100 && news.picture.mainTexture == news.default_text; i++)
		{
			System.Threading.Thread.Sleep(10);
			Runtime.Frame();
		}
		Assert.True(news.spriteButton.gameObject.activeSelf);
		Assert.Equal(64, news.picture.mainTexture.width);
		// Clicking the button prints an OpenURL line with the news link.
		Assert.Contains("OpenURL http://example.org/news", Output(news.GoAheadButtonClicked));

		Input.joystickNames = new[] { "pad" };
		// The stick held up scrolls the news: 50 after 0.25 s, and 100 after a further second, not
		// 250, so the scroll stops at 100.
		Input.SetAxis("Y_0", 1f);
		Runtime.Run(0.25f, 0.05f);
		Assert.Equal(50f, news.scroll.transform.localPosition.y, 2);
		Runtime.Run(1f);
		Assert.Equal(100f, news.scroll.transform.localPosition.y, 2);
	}
}
