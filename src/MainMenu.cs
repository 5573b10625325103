using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Main menu; holds the powers won from destroyed ships, for the menu to show.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public List<int> powersToShow = new List<int>();

	public void addPowerToShow(int id)
	{
		powersToShow.Add(id);
	}
}
