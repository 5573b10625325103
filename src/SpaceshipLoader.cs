using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the globe: loads the ship list, places one ship per entry at its coordinates and turns the
/// globe to the destroyed ships, then to the last selected alive one; the menu then shows the news.
/// </summary>
public class SpaceshipLoader : MonoBehaviour
{
	public GameObject shipPrefab;
	// Distance of the ships from the globe's centre.
	public float radius = 1.0f;

	void Start()
	{
		WebConnection.init();
		WebConnection.loadSpaceshipData(dataLoaded);
	}

	void dataLoaded(bool is_cache)
	{
		WebConnection.preCheckData(is_cache);
		WebConnection.saveCache(is_cache);

		List<SpaceShipData> all = new List<SpaceShipData>(WebConnection.spaceships);
		all.AddRange(WebConnection.spaceships_destroyed);
		Debug.Log("Ships loaded from the " + (is_cache ? "cache: " : "server: ") + WebConnection.spaceships.Count + " alive, " + WebConnection.spaceships_destroyed.Count + " destroyed");
		foreach (SpaceShipData s in all)
		{
			GameObject ship = (GameObject)Instantiate(shipPrefab);
			ship.transform.parent = transform;
			// Placed so that EarthOrbit's turn to (coordx, coordy) brings it in front of the camera.
			ship.transform.localPosition = Quaternion.Euler(0, -s.coordx, 0) * (Quaternion.Euler(-s.coordy, 0, 0) * (-Vector3.forward * radius));
			s.obj = ship;
		}

		EarthOrbit orbit = GetComponent<EarthOrbit>();
		int lastSelected = PlayerPrefs.GetInt("lastSelectedID", -1);
		orbit.currentShip = System.Math.Max(0, getOrderedList().FindIndex(s => s.id == lastSelected));
		if (WebConnection.spaceships_destroyed.Count > 0)
		{
			orbit.showingExplosions = true;
			orbit.currentDestroyedShip = 0;
			orbit.goToShipDead();
		}
		else
			orbit.goToShipAlive();
		orbit.menu.showNews();
	}

	static List<SpaceShipData> byCoordX(List<SpaceShipData> ships)
	{
		List<SpaceShipData> list = new List<SpaceShipData>(ships);
		list.Sort((a, b) => a.coordx.CompareTo(b.coordx));
		return list;
	}

	/// <summary>
	/// The alive ships, west to east.
	/// </summary>
	public static List<SpaceShipData> getOrderedList()
	{
		return byCoordX(WebConnection.spaceships);
	}

	/// <summary>
	/// The destroyed ships, west to east.
	/// </summary>
	public static List<SpaceShipData> getOrderedDeadList()
	{
		return byCoordX(WebConnection.spaceships_destroyed);
	}
}
