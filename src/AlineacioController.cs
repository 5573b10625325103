/*
 * Builds the lineup window and switches between the lineup and the power info panel. Awake fills
 * the player slots by number, and Fill then loads team1 into each slot with its power-up sprites
 * and whether that power is unlocked. showInfo hides the lineup, disables the play and exit
 * buttons, opens the info panel for one player and remembers the UI selection. hideInfo reverses
 * this and restores the saved selection, so it relies on showInfo having run first.
 */
using UnityEngine;

/// <summary>
/// Encarregat de configurar tota la finestra d'alineació
/// </summary>
public class AlineacioController : MonoBehaviour 
{
	public UISprite window;
	public UIButton playButton;
	public UIButton exitButton;
	public Transform playerFolder;
	public Transform[] playerFolderChildren;
	private AlineacioPlayer[] players;
	public PowerInfoController powerInfo;
	private GameObject selectedObject;

	/// <summary>
	/// Configura la finestra de l'alineació
	/// </summary>
	private void Awake()
	{
		players = new AlineacioPlayer[playerFolderChildren.Length];
		for (int i = 0; i < playerFolderChildren.Length; i++) 
		{
			Transform go = playerFolderChildren[i]; 
			string number = GlobalData.getNumber(go.name);
			// The slot is chosen by the number GlobalData.getNumber takes from the child's name,
			// not by loop order, so a child whose number is 3 lands in players[3]. A number
			// outside the array, or one int.Parse cannot read, throws.
			players[int.Parse(number)] = go.gameObject.GetComponent<AlineacioPlayer>();
		}
	}

	public void Fill()
	{
		for (int i = 0; i < players.Length; i++) 
		{
			string powerUp = string.Empty;
			string powerPng = string.Empty;
			string powerSpr = string.Empty;
			// Slot 10 holds the goalkeeper, and every other slot maps to team1.players at the same
			// index.
			Player p = i == 10? GlobalData.team1.goalkeeper : GlobalData.team1.players[i];

			string playerName = p.name;
			GlobalData.getGUIPowerUp(p.id, ref powerUp, ref powerPng, ref powerSpr);
			players[i].SetPlayer(powerSpr,playerName,powerPng, WebConnection.powerups_unlocked.Contains(p.id));
		}
	}

	public void showInfo(int n)
	{
		// The current selection is saved here so that hideInfo can put focus back on it.
		selectedObject = UICamera.selectedObject;
		playButton.isEnabled = false;
		exitButton.isEnabled = false;
		playerFolder.gameObject.SetActive(false);
		powerInfo.gameObject.SetActive(true);
		powerInfo.fillInfo(n);
		UICamera.selectedObject = powerInfo.backButton.gameObject;
	}

	public void hideInfo()
	{
		playButton.isEnabled = true;
		exitButton.isEnabled = true;
		playerFolder.gameObject.SetActive(true);
		powerInfo.gameObject.SetActive(false);
		UICamera.selectedObject = selectedObject;
	}
}
