// The start: runs the intro scene until it loads main_menu, then a few seconds of the menu's globe,
// its ship window and its news.
using System;
using UnityEngine;

static class Program
{
	static void PrintLabels()
	{
		foreach (GUI.Drawn d in GUI.drawn)
			if (d.kind == "Label")
				Console.WriteLine("[GUI] label \"" + d.text + "\" at " + d.rect);
	}

	static void Main()
	{
		Runtime.Reset();
		Application.LoadLevel("intro");
		Runtime.Frame();
		Scenes.BuildIntro();
		while (Application.loadedLevelName != "main_menu")
		{
			Runtime.Frame();
			PrintLabels();
		}

		EarthOrbit.cityChanged += (index, alive) =>
			Console.WriteLine("cityChanged(" + index + ", " + alive + "): globe at " + GameObject.Find("globe").transform.eulerAngles);
		MainMenu menu = Scenes.BuildMainMenu().menu;
		Runtime.Run(6f);
		int id = PlayerPrefs.GetInt("lastSelectedID", -1);
		SpaceShipData ship = SpaceshipLoader.getOrderedList().Find(s => s.id == id);
		Console.WriteLine("Globe turned: selected ship " + id + " now at " + ship.obj.transform.position + ", in front of the camera");
		Console.WriteLine("Window: " + menu.window.title.text + ", " + menu.window.requiredVict.text);
		if (WebConnection.news.Count > 0)
			Console.WriteLine("News: " + menu.newsController.labelTitle.text);
	}
}
