// The engine's part of the start: builds the objects of the intro and main_menu scenes in code, as
// the Unity scenes would, with their inspector fields set.
using UnityEngine;

public static class Scenes
{
	/// <summary>A new object; a root one is inactive, so that the scripts below it wake only once
	/// their fields are set and it is activated.</summary>
	public static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		else
			go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	public static void BuildIntro()
	{
		GameObject intro = Make("Intro");
		intro.AddComponent<Intro>().gui = new GUIStyle();
		GameObject downloader = Make("GPlayDownloader");
		downloader.AddComponent<GPlayDownloader>().style = new GUIStyle();
		GameObject offers = Make("OffersManager");
		offers.AddComponent<OffersManager>();
		intro.SetActive(true);
		downloader.SetActive(true);
		offers.SetActive(true);
	}

	static ProgressBar Bar(string name, Transform parent)
	{
		ProgressBar bar = Add<UIProgressBar>(name, parent).gameObject.AddComponent<ProgressBar>();
		bar.infoLabels = new[] { Add<UILabel>(name + "Label", bar.transform) };
		return bar;
	}

	/// <summary>The ship window fades its own UISprite.</summary>
	static MyWindow Window(Transform parent)
	{
		UISprite sprite = Add<UISprite>("window", parent);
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
		return win;
	}

	static NewsController News(Transform parent)
	{
		NewsController news = Add<NewsController>("news", parent);
		Transform t = news.transform;
		news.scroll = Add<UIScrollView>("scroll", t);
		news.scroll.scrollHeight = 100;
		news.labelDes = Add<UILabel>("text", t);
		news.labelTitle = Add<UILabel>("title", t);
		news.labelButton = Add<UILabel>("buttonLabel", t);
		news.spriteButton = Add<UISprite>("button", t);
		news.backButton = Make("back", t);
		news.picture = Add<UITexture>("picture", t);
		news.default_text = new Texture2D(8, 8);
		return news;
	}

	/// <summary>The globe turns towards each ship as Main Camera looks at it from -z; the menu's
	/// window, markers and news panel are built before it, so they start first.</summary>
	public static EarthOrbit BuildMainMenu()
	{
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<cameraShake>();
		cam.transform.position = new Vector3(0, 0, -3);
		cam.SetActive(true);

		// The ship prefab: ship (LineRenderer) / fill / fill2 (Renderer) / particles, "exp" ones
		// for the explosion.
		GameObject prefab = Make("ship");
		prefab.AddComponent<LineRenderer>();
		GameObject fill = Make("fill", prefab.transform);
		GameObject fill2 = Make("fill2", fill.transform);
		fill2.AddComponent<Renderer>();
		Make("exp", fill2.transform).AddComponent<ParticleSystem>();
		Make("smoke", fill2.transform).AddComponent<ParticleSystem>();
		prefab.AddComponent<Ship>().explosion_sound = new AudioClip("explosion", 2f);

		GameObject menuObject = Make("MainMenu");
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.window = Window(menuObject.transform);
		// As many markers as the prefilled list has alive ships.
		menu.boletes = Add<BoletesSwipe>("markers", menuObject.transform);
		for (int i = 0; i < 13; i++)
			Add<UISprite>("marker" + i, menu.boletes.transform);
		menu.boletes.swipe_sound = new AudioClip("swipe", 0.3f);
		menu.newsController = News(menuObject.transform);
		Add<InputManager>("InputManager", menuObject.transform);
		GameObject offers = Make("OffersManager");
		offers.AddComponent<OffersManager>();

		GameObject globe = Make("globe");
		EarthOrbit orbit = globe.AddComponent<EarthOrbit>();
		SpaceshipLoader loader = globe.AddComponent<SpaceshipLoader>();
		loader.shipPrefab = prefab;
		orbit.menu = menu;
		orbit.spaceLoader = loader;
		menu.orbit = orbit;
		menu.boletes.orbit = orbit;
		menuObject.SetActive(true);
		offers.SetActive(true);
		globe.SetActive(true);
		return orbit;
	}
}
