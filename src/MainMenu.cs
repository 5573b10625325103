using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Main menu, where its parts meet: fills the ship window and the markers for each ship the globe
/// turns to, turns to the next or previous alive ship on a swipe, and shows the first news item.
/// Holds the powers won from destroyed ships, for the menu to show.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public List<int> powersToShow = new List<int>();

	public MyWindow window;
	public BoletesSwipe boletes;
	public NewsController newsController;
	public EarthOrbit orbit;

	public void addPowerToShow(int id)
	{
		powersToShow.Add(id);
	}

	// The event is static and the scene loads again, so each menu unsubscribes when destroyed.
	void Awake()
	{
		EarthOrbit.cityChanged += cityChanged;
	}

	void OnDestroy()
	{
		EarthOrbit.cityChanged -= cityChanged;
	}

	void cityChanged(int index, bool alive)
	{
		SpaceShipData ship = (alive ? SpaceshipLoader.getOrderedList() : SpaceshipLoader.getOrderedDeadList())[index];
		window.setTitle(ship.city);
		window.fillInfo(ship);
		window.fadeOutThenIn(4f);
		if (alive)
			boletes.changed();
	}

	void Update()
	{
		InputManager.MyInput input = InputManager.getMyInput();
		if (input == null)
			return;
		InputManager.remove(input);
		if (orbit.showingExplosions || (input.input != InputManager.INPUT.SWIPE_LEFT && input.input != InputManager.INPUT.SWIPE_RIGHT))
			return;

		// A swipe to the left brings the next ship, to the right the previous one.
		int count = SpaceshipLoader.getOrderedList().Count;
		orbit.currentShip = (orbit.currentShip + (input.input == InputManager.INPUT.SWIPE_LEFT ? 1 : count - 1)) % count;
		orbit.goToShipAlive();
	}

	/// <summary>
	/// Shows the first news item, once the ship list is loaded, and counts it as read.
	/// </summary>
	public void showNews()
	{
		if (WebConnection.news.Count == 0)
			return;
		NewsData n = WebConnection.news[0];
		newsController.setText(n.title, n.text, n.url, !string.IsNullOrEmpty(n.picture), n.picture, n.button);
		WebConnection.increaseNewsCounter(n.id);
	}
}
