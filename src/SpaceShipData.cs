using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One alien ship of the server's list, and the object that shows it on the globe.
/// </summary>
public class SpaceShipData
{
	public int id;
	public float coordx;
	public float coordy;
	public int victories_needed;
	public int victories_current;
	public int looses_current;
	public int difficulty_level;
	public int powerup;
	public int prize_for_all;
	public int victories_samsung;
	public int victories_to_unlock_powerup;
	// The window's title.
	public string city;

	public GameObject obj;

	public static SpaceShipData parseJSON(Dictionary<string, object> item)
	{
		SpaceShipData s = new SpaceShipData();
		s.id = (int)number(item, "id");
		s.coordx = (float)number(item, "coordx");
		s.coordy = (float)number(item, "coordy");
		s.victories_needed = (int)number(item, "victories_needed");
		s.victories_current = (int)number(item, "victories_current");
		s.looses_current = (int)number(item, "looses_current");
		s.difficulty_level = (int)number(item, "difficulty_level");
		s.powerup = (int)number(item, "powerup_to_unlock");
		s.prize_for_all = (int)number(item, "prize_for_all");
		s.victories_samsung = (int)number(item, "quavilor_victories");
		s.victories_to_unlock_powerup = (int)number(item, "victories_to_unlock_powerup");
		s.city = (string)item["city"];
		return s;
	}

	// The server sends numbers as strings or as numbers.
	internal static double number(Dictionary<string, object> item, string key)
	{
		return double.Parse(System.Convert.ToString(item[key], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Net wins over the victories needed, from 0 to 1; 0 while the target is unknown.
	/// </summary>
	public float getProgress()
	{
		if (victories_needed <= 0)
			return 0f;
		return Mathf.Clamp01((float)(victories_current - looses_current) / victories_needed);
	}
}
