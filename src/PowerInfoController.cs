/*
 * Fills a power info panel for one team 1 player. It sets the title, the power name, a localized
 * description with drain and refill times, face and icon sprites, and an availability label taken
 * from the unlocked power list.
 */
using UnityEngine;

public class PowerInfoController : MonoBehaviour {

	public	UILabel	title;
	public	UILabel	power;
	public	UILabel	description;
	public	UISprite	face;
	public	UISprite	icon;
	public	UIButton	backButton;
    public UILabel avaialble;
    public Color colorAvailable;
    public Color colorUnavailable;

	public	void	fillInfo(int n)
	{
		Player p;

        // Index 10 selects the goalkeeper; any other value indexes the players array.
        if (n == 10)
        {
            p = GlobalData.team1.goalkeeper;
        }
        else
        {
            p = GlobalData.team1.players[n];
        }

		string	icono="";
		string	muneco="";
		string	titulo=p.name;
        string  poweruptxt = "";
        

        float spend = Player.powerups_params[p.id - 2].powerup_spend_speed_per_second;

        float recover = Player.powerups_params[p.id - 2].powerup_recover_speed_per_second;


		// d and r are the seconds to drain a full level and to refill it: spend 25 and recover 5
		// give 4 and 20.
		string	power_ds=LocaleManager.getLiteral("power_description_" + p.id,
		                                "d",Mathf.RoundToInt(100.0f/spend).ToString(),
		                                "r",Mathf.RoundToInt(100.0f/recover).ToString());

        GlobalData.getGUIPowerUp(p.id, ref poweruptxt, ref icono, ref muneco);

        this.title.text = titulo.ToUpper() + " " + LocaleManager.getLiteral ("info_power_title");
        this.power.text = LocaleManager.getLiteral("info_power_name", "name", poweruptxt);
		this.description.text = "[b]" + LocaleManager.getLiteral ("info_power_description_") + "[/b]: " + power_ds; 		

		face.spriteName = muneco;
		icon.spriteName = icono;

        //Availability
        if (WebConnection.powerups_unlocked.Contains(p.id))
        {
            this.avaialble.color = colorAvailable;
            this.avaialble.text = LocaleManager.getLiteral("available");

        }
        else
        {
            this.avaialble.color = colorUnavailable;
            this.avaialble.text = LocaleManager.getLiteral("unavailable");
        }
	}
}
