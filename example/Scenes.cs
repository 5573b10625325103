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

	/// <summary>The globe turns towards each ship as Main Camera looks at it from -z.</summary>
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
		GameObject globe = Make("globe");
		EarthOrbit orbit = globe.AddComponent<EarthOrbit>();
		SpaceshipLoader loader = globe.AddComponent<SpaceshipLoader>();
		loader.shipPrefab = prefab;
		orbit.menu = menu;
		orbit.spaceLoader = loader;
		menuObject.SetActive(true);
		globe.SetActive(true);
		return orbit;
	}
}
