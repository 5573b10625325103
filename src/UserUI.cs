/*
 * Drives a user-profile screen with two panels: a grid of power-up buttons and a detail view for
 * one power. Fill enables each button whose numeric id, taken from its object name, appears in
 * WebConnection.powerups_unlocked, and writes saved totals from PlayerPrefs into localized labels.
 * PowerClicked swaps to the detail panel for the selected button, and closeInfo swaps back. The
 * public state field tracks which panel is open. When a joystick is connected, UI focus moves to
 * the back button on opening and returns to the last chosen power on closing.
 */
using UnityEngine;

public class UserUI : MonoBehaviour {
	public UILabel labelTotalPunt, labelLosses, labelVictories, labelDraws, labelDestroyed, labelShare;
	public UIPanel panelInfo, panelPowers;
	public UIButton backButton;
	public UILabel labelPowerInfo;
	public UISprite spriteIcon, spriteFace;
	public UILabel labelDes;
	
	private UIButton[] powers;
	private UISprite window;
	private GameObject lastPowerSelected;
	/// <summary>
	/// 0 while the power grid is shown, 1 while the detail panel is shown.
	/// </summary>
	public int state;
	
	void  Start (){
		state = 0;
		window = gameObject.GetComponent<UISprite>();
		powers = transform.FindChild("_pPowers").gameObject.GetComponentsInChildren<UIButton>();
	}
	
	public void Fill(){
		// Fill can be called before Start has run, so the buttons are looked up here as well.
		if(powers == null){
			powers = transform.FindChild("_pPowers").gameObject.GetComponentsInChildren<UIButton>();
		}
		for(int i=0;i<powers.Length;i++){
			// The power id comes from the digits in the button's object name. int.Parse throws if
			// no number can be read from it.
			int num = int.Parse(GlobalData.getNumber(powers[i].gameObject.name));
			if(WebConnection.powerups_unlocked.Contains(num)){
				powers[i].isEnabled = true;
			}else{
				powers[i].isEnabled = false;
			}
		}
		// Focus is only moved when at least one controller name is reported, so mouse and touch
		// users are not affected.
		if(Input.GetJoystickNames().Length!=0){
			UICamera.selectedObject = backButton.gameObject;
		}
		labelTotalPunt.text = LocaleManager.getLiteral("total_punt_user","n",PlayerPrefs.GetInt("points",0).ToString());
		labelLosses.text = LocaleManager.getLiteral("losses_user","n",PlayerPrefs.GetInt("looses",0).ToString());
		labelVictories.text = LocaleManager.getLiteral("current_vict_user","n",PlayerPrefs.GetInt("victories",0).ToString());
		labelDraws.text = LocaleManager.getLiteral("draws_user","n",PlayerPrefs.GetInt("drawn",0).ToString());
		labelDestroyed.text = LocaleManager.getLiteral("destroyed_user","n",PlayerPrefs.GetInt("SpaceShipsHelpedDestroyed",0).ToString());
		labelShare.text = LocaleManager.getLiteral("share_records");
	}
	
	public void PowerClicked(){
		// Remembered so closeInfo can give focus back to the same button.
		lastPowerSelected = UICamera.selectedObject;
		string num = GlobalData.getNumber(UICamera.selectedObject.name);
		panelPowers.gameObject.SetActive(false);
		panelInfo.gameObject.SetActive(true);
		state = 1;
		string name = string.Empty, icon = string.Empty, face = string.Empty;
		int id = int.Parse(num);
		Player p = null;
		Team t = Team.getHumanTeamOnly();
		// Finds the human team player whose id matches the button. If none matches, the method
		// returns after the panels have already been swapped, so the detail view keeps its
		// previous text.
		for(int i=0;i<t.all_players.Length;i++){
			if(id == t.all_players[i].id){
				p = t.all_players[i];
			}
		}
		if(p == null){
			return;
		}
		// The params table is indexed by player id minus 2. The description shows 100 divided by
		// each rate, rounded: a spend rate of 20 per second shows 5, and a recover rate of 8 shows
		// 13.
		float spend = Player.powerups_params[p.id-2].powerup_spend_speed_per_second;
		float recover = Player.powerups_params[p.id-2].powerup_recover_speed_per_second;
		string text = LocaleManager.getLiteral("power_description_"+id,"d",Mathf.RoundToInt(100/spend).ToString(),"r",Mathf.RoundToInt(100/recover).ToString());
		// Fills the display name, icon sprite and face sprite through the ref arguments.
		GlobalData.getGUIPowerUp(id,ref name, ref icon, ref face);
		labelDes.text = text;
		labelPowerInfo.text = name;
		spriteFace.spriteName = face;
		spriteIcon.spriteName = icon;

		if(Input.GetJoystickNames().Length!=0){
			UICamera.selectedObject = backButton.gameObject;
		}
	}
	
	public void closeInfo(){
		panelInfo.gameObject.SetActive(false);
		panelPowers.gameObject.SetActive(true);
		if(Input.GetJoystickNames().Length!=0){
			UICamera.selectedObject = lastPowerSelected;
		}
		state = 0;
	}
}
