/*
 * Drives a panel that fades its own sprite in and out and shows one ship's mission data. Update
 * advances at most one fade per frame from the flags set by fadeIn, fadeOut and fadeOutThenIn.
 * thenIn chains a fade-in onto a finished fade-out. fillInfo turns a SpaceShipData into localized
 * label texts, sprite names and two progress bars, and relies on Start having cached the unlock
 * label's original colour.
 */
using UnityEngine;

public class MyWindow : MonoBehaviour {
	public UILabel	title;
	public UILabel	requiredVict;
	public UILabel	currentVict;
	public UILabel	loses;
	public UILabel difficulty;
	public UILabel  poweruptounlock;
	public UILabel  samsung;

	public UILabel  ask_help;

	public UILabel unlock_ratio;
	public UISprite iconPowerup;
	public UISprite face;
	public UISprite difficulty_stars;

	public	UIButton	sharebutton;

	/// <summary>
	/// fadingIn is checked first in Update, so if both flags are set the fade-in runs to the end
	/// before the fade-out starts.
	/// </summary>
	bool fadingIn;
	bool fadingOut;
	bool thenIn;
	UISprite	sprite;
	float fadeSpeed;
	Color ratioColor;
	public ProgressBar human_progress_ufo;
	public ProgressBar alien_progress_ufo;

	// Use this for initialization
	void Start () {
		sprite = gameObject.GetComponent<UISprite>();
		fadingIn = false;
		fadingOut = false;
		thenIn = false;
		// Cached so fillInfo can restore this colour after an earlier ship showed the unlocked
		// state in yellow.
		ratioColor = unlock_ratio.color;
	}

	public	void	addOnClick(EventDelegate func)
	{
		// Clearing first keeps exactly one handler on the share button, so repeated calls replace
		// it rather than stack.
		sharebutton.onClick.Clear();
		sharebutton.onClick.Add(func);
	}
	
	// Update is called once per frame
	void Update () {
		if(fadingIn)
		{
			Color c=sprite.color;
			c.a+=fadeSpeed * Time.deltaTime;
			if(c.a>=1.0f)
			{
				c.a=1.0f;
				fadingIn=false;
			}
			sprite.color=c;
		}
		else if(fadingOut)
		{
			Color c=sprite.color;
			c.a-=fadeSpeed * Time.deltaTime;
			if(c.a<=0.0f)
			{
				c.a=0.0f;
				fadingOut=false;
				// fadeOutThenIn sets thenIn, so reaching 0 starts a fade-in at the same speed on
				// the next frame.
				if(thenIn)
				{
					fadingIn=true;
					thenIn=false;
				}

			}
			sprite.color=c;
		}
	}

	/// <summary>
	/// Speed is alpha per second, so 2.0 goes from 0 to 1 in half a second. A fade out in progress
	/// is dropped.
	/// </summary>
	public void fadeIn(float _fadeSpeed)
	{
		fadeSpeed=_fadeSpeed;
		fadingIn=true;
		fadingOut=false;
		thenIn=false;
	}

	public void fadeOut(float _fadeSpeed)
	{
		fadeSpeed=_fadeSpeed;
		fadingOut=true;
		thenIn=false;
	}

	public void setTitle(string _title)
	{
		title.text=_title;
	}

	public void	fillInfo(SpaceShipData ship)
	{

		
		// The count shown is net wins, victories minus losses: 7 wins and 2 losses against 10
		// needed gives 5/10. A negative requirement shows as ?.
		requiredVict.text = LocaleManager.getLiteral ("required_victories", "n", 
		                                              (ship.victories_current - ship.looses_current) + "/" 
		                                              + (ship.victories_needed< 0 ? "?" : ship.victories_needed.ToString()));
		currentVict.text = LocaleManager.getLiteral ("current_victories", "n", ship.victories_current.ToString ());
		loses.text = LocaleManager.getLiteral ("current_losses", "n", ship.looses_current.ToString ());
		samsung.text = LocaleManager.getLiteral ("samsung_victories", "n", ship.victories_samsung.ToString());
		ask_help.text = LocaleManager.getLiteral("ask_for_help");


		// Clamping maps any level to one of three sprites: 0 becomes star_1 and 5 becomes star_3.
		difficulty_stars.spriteName="star_"+Mathf.Clamp(ship.difficulty_level,1,3);
		difficulty.text=LocaleManager.getLiteral("difficulty_level");

		string powerup="";
		string icon="";
		string face1="";

		GlobalData.getGUIPowerUp(ship.powerup,ref powerup,ref icon, ref face1);

		poweruptounlock.text=powerup;
		iconPowerup.spriteName=icon;
		face.spriteName=face1;

		unlock_ratio.text=LocaleManager.getLiteral("unlock_ratio","n",
		                                           (ship.victories_current - ship.looses_current).ToString()
												   +"/"+(ship.victories_to_unlock_powerup).ToString());
		// Net wins reaching the threshold replace the ratio with the unlocked text in yellow;
		// otherwise the ratio is shown in the cached colour.
		if((ship.victories_current - ship.looses_current) >= ship.victories_to_unlock_powerup)
		{
			unlock_ratio.text=LocaleManager.getLiteral("powerup_unlocked");
			unlock_ratio.color=Color.yellow;
		}else{
			unlock_ratio.text=LocaleManager.getLiteral("unlock_ratio","n",
			                                           (ship.victories_current - ship.looses_current).ToString()
			                                           +"/"+(ship.victories_to_unlock_powerup).ToString());
			unlock_ratio.color=ratioColor;
		}

		// An empty face name from getGUIPowerUp hides the unlock ratio label; a later ship with a
		// power shows it again.
		unlock_ratio.gameObject.SetActive(face1 != string.Empty);
		if(face1 == string.Empty)
		{
			face.spriteName=string.Empty;
		}


		// The bars are complementary: a progress of 0.3 shows 30% human and 70% alien.
		var ratio=ship.getProgress();
		human_progress_ufo.SetPercent(ratio);
		alien_progress_ufo.SetPercent(1-ratio);
	}

	public void fadeOutThenIn(float _fadeSpeed)
	{
		fadeSpeed=_fadeSpeed;
		fadingOut=true;
		fadingIn=false;
		thenIn=true;
	}
}
