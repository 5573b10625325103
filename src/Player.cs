/*
 * Holds one footballer's attributes, rates him for line-up choice and pushes his match stats to a
 * native library, including a timed power that boosts those stats. Players of team 0 take their
 * power's parameters from powerups_params by id. setStatsPlayer sends remapped stats, with power
 * bonuses while the power is active. updatePowerupLevel, called repeatedly, drains the power level
 * while active and refills it while not, re-sending stats when the power ends or changes stage.
 * activatePowerup only arms the power; stats change on the next setStatsPlayer.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class Player
{
	public	const	int	STAT_SPEED = 0;
	public	const	int	STAT_SHOOT = 1;
	public	const	int	STAT_DEFENSE = 2;
	public	const	int	STAT_TECHNIQUE = 3;
	public	const	int	STAT_STRENGTH = 4;
	public	const	int	STAT_STAMINA = 5;

	public const int POWERUP_AUTOMATIC_DRIBBLING = 2;
	public const int POWERUP_WARP_SPEED = 3;
	public const int POWERUP_BLENDING_SHOT = 4;
	public const int POWERUP_DOUBLE_HELIX = 5;
	public const int POWERUP_SPATIAL_PLAYING = 6;
	public const int POWERUP_NEUTRONIAL_BALL_CONTROL = 7;
	public const int POWERUP_GRAVITATIONAL_HOLE = 8;
	public const int POWERUP_GRALACTIC_PYRAMID = 9;
	public const int POWERUP_PHOTON_LASER = 10;
	public const int POWERUP_ROCKET_ACCELERATION = 11;
	public const int POWERUP_SPEED_SPRINT = 12;
	public const int POWERUP_SUPERNOVA_BREAK = 13;
	public const int POWERUP_HEAT_SEEKING = 14;
	public const int POWERUP_PHILLIP_LAHM = 15;
	public const int POWERUP_KOMPANY = 16;
	public const int POWERUP_THIAGO_SILVA = 17;
	public const int POWERUP_IVANOVIC = 18;
	public const int POWERUP_PETER_CECH = 19;
	public const int POWERUP_SUPERCHUT = 20;

	/// <summary>
	/// Indexed by power id minus 2, so entry 0 belongs to id 2 and the 18 entries cover ids 2 to
	/// 19. Each entry's six-value stat array is read with the STAT_ constants as index and holds a
	/// bonus level.
	/// </summary>
	public	static	Powerup[] powerups_params = { new Powerup (15.0f, 5.0f, 1.0f, true, true, true, true, true, true, new int[] { 1, 3, 0, 3, 0, 0 }, false),
											new Powerup (15.0f, 5.0f, 1.0f, true, true, true, false, false, true, new int[] { 3, 3, 3, 0, 0, 0 }, false),
											new Powerup (25.0f, 10.0f, 1.0f, true, true, false, false, false, true, new int[] { 0, 3, 0, 0, 0, 0 }, false),
											new Powerup (20.0f, 5.0f, 1.0f, false, false, false, true, true, true, new int[] { 2, 2, 0, 3, 0, 0 }, false),											
											new Powerup (15.0f, 5.0f, 1.0f, false, false, false, true, false, true, new int[] { 0, 3, 0, 0, 0, 0 }, true),
											new Powerup (20.0f, 4.0f, 1.0f, false, false, true, true, true, true, new int[] { 1, 0, 0, 0, 0, 0 }, true),
											new Powerup (25.0f, 5.0f, 0.5f, false, false, false, true, true, true, new int[] { 0, 0, 0, 0, 0, 0 }, false),
											new Powerup (25.0f, 5.0f, 0.5f, false, false, false, true, true, true, new int[] { 3, 4, 3, 0, 0, 0 }, false),
											new Powerup (15.0f, 5.0f, 1.0f, false, true, true, true, true, true, new int[] { 0, 4, 0, 0, 0, 0 }, false),
											new Powerup (200.0f, 5.0f, 0.5f, false, false, false, true, true, true, new int[] { 5, 0, 0, 0, 0, 0 }, false),
											new Powerup (1000.0f, 30.0f, 0.5f, false, false, false, true, true, true, new int[] { 5, 0, 0, 0, 0, 0 }, false),
											new Powerup (25.0f, 5.0f, 1.0f, false, false, false, true, true, true, new int[] { 0, 0, 0, 0, 0, 0 }, true),
											new Powerup (25.0f, 5.0f, 1.0f, true, true, false, false, false, true, new int[] { 0, 3, 0, 0, 0, 0 }, true),
											new Powerup (25.0f, 5.0f, 1.0f, false, false, false, true, true, true, new int[] { 3, 0, 0, 0, 0, 0 }, false),
											new Powerup (20.0f, 5.0f, 1.0f, false, false, false, true, true, true, new int[] { 0, 0, 0, 0, 0, 0 }, false),
											new Powerup (50.0f, 10.0f, 1.0f, false, false, false, true, true, true, new int[] { 0, 0, 0, 0, 0, 0 }, false),
											new Powerup (25.0f, 5.0f, 0.5f, false, false, false, true, true, true, new int[] { 0, 0, 0, 0, 0, 0 }, false),
											new Powerup (25.0f, 5.0f, 0.5f, false, false, false, true, true, true, new int[] { 0, 0, 0, 0, 0, 0 }, false)
	};
	public int	id;
	public string	name;
	public string	shortname;
	public int	id_team;
	public bool captain;
	public string	rol;
	public int	speed;
	public int	shoot;
	public int	technique;
	public int	defense;
	public int	strength;
	public int height;
	public int	injured;
	public int	red_cards;
	public int	yellow_cards;
	public int red_cards_init;
	public int yellow_cards_init;
	public int	sanction;
	public int	goals;
	public int	assists;
	public int	lineup;
	public int	games_played;


    public bool powerup_first_person_shoot;

    public bool powerup_active;
    public bool powerup_fireball_on_shoot;
    public bool powerup_fireball_on_control;

    public bool power_usable_attack;
    public bool power_usable_defense;
    public bool power_usable_control;

    /// <summary>
    /// Stamina is on a 0 to 99 scale; lineupValue divides by 99 to weight the rating.
    /// </summary>
    public int  stamina=99;

    /// <summary>
    /// Runs from 0 to 100; the power can only be activated when it is full.
    /// </summary>
    public float powerup_level=100.0f;
    public float powerup_spend_speed_per_second = 25.0f;
    public float powerup_recover_speed_per_second = 5.0f;
    public float powerup_time_scale = 1.0f;

	public	int	average;

	public int player_num;

    public bool powerup = false;

    public int average_plus;

    /// <summary>
    /// Real-time stamp of the last updatePowerupLevel call; 0 means not yet seeded.
    /// </summary>
    float time_powerup;

    /// <summary>
    /// Stage counter for the rocket acceleration pulses, reset on each activation.
    /// </summary>
    int powerupcount;

	/// <summary>
	/// True while the stats last sent included power bonuses; set by calcularStatpowerup.
	/// </summary>
	bool speedpowered;

	[DllImport("StrikerLogic")]
	static extern void setStatsPlayer(int idTeam,int idPlayer,float speed,float shoot,float defense,float technic,float stamina,float energy);
	[DllImport("StrikerLogic")]
	static extern void setFireBoots(int idTeam, int idPlayer, bool boots_with_fire);
	[DllImport("StrikerLogic")]
	static extern void activatePowerup(int idTeam, int idPlayer, int idPowerup);

    public Player()
    {
    }

    /// <summary>
    /// n and sn are locale keys, stored as their localized text. For team 0 the id must be a power
    /// id from 2 to 19, because it selects the powerups_params entry.
    /// </summary>
    public Player(int id_player, string n, string sn, int idt, bool c, string r, int s, int sh, int t, int d, int st, int height_cm)
	{
		id=id_player;
        name=changeEncoding(n);
		shortname=changeEncoding(sn);
		id_team=idt;
		captain=c;
		rol=r;
		speed=s;
		shoot=sh;
		technique=t;
		defense=d;
		strength=st;
		stamina=99;

        powerup = false;

        powerup_level=100.0f;

		height = height_cm;

        time_powerup = 0.0f;

		if (idt == 0)
		{
			powerup_spend_speed_per_second = powerups_params [id - 2].powerup_spend_speed_per_second;
			powerup_recover_speed_per_second = powerups_params [id - 2].powerup_recover_speed_per_second;		
			powerup_time_scale = powerups_params [id - 2].time_scale;
			powerup_first_person_shoot = powerups_params [id - 2].first_person_shoot;
			powerup_fireball_on_shoot = powerups_params [id - 2].fireball_on_shoot;
			powerup_fireball_on_control = powerups_params [id - 2].fireball_on_control;
			power_usable_attack = powerups_params [id - 2].power_usable_attack;
			power_usable_defense = powerups_params [id - 2].power_usable_defense;
			power_usable_control = powerups_params [id - 2].power_usable_control;
			
			// make powerup recover faster for samsung users to be more fair
			string lowerName=SystemInfo.deviceModel.ToLower();
			// This lowercase device model check applies only to team 0 players and doubles the
			// refill rate, e.g. from 5 to 10 level points per second.
			if(lowerName.Contains("samsung"))
			{
				powerup_recover_speed_per_second*=2.0f;
			}
		}

        powerup_active = false;

		// Average reads rol and all stats, so it runs after they are set.
		Average ();
	}

	public	static string changeEncoding(string n)
	{

        return LocaleManager.getLiteral(n);


	}

    /// <summary>
    /// Arms the power only if this player has one, it is not running and the level is full.
    /// Resetting powerupcount restarts the rocket acceleration stages. Stats are not re-sent here.
    /// </summary>
    public void activatePowerup()
    {
        if (this.powerup == true)
        {
            if (powerup_active==false) 
            {
                if(powerup_level >= 100.0f)
                {
                    powerup_active=true;
					powerupcount=0;
                }

            }
        }

    }


	/// <summary>
	/// Team 0 stats pass through the power bonus, and the native power and fire boots are set on
	/// every call. Other teams are sent as team 1 without bonuses. Speed is remapped and shoot,
	/// defense and technique are scaled to 60%, so 80 technique is sent as 48.
	/// </summary>
	public	void	setStatsPlayer(int pn)
	{
        player_num = pn;
        if(this.id_team==0)
        {
            setStatsPlayer(0, this.player_num, this.calcularStatpowerup(recalcularStat(this.speed), STAT_SPEED),
                this.calcularStatpowerup(reduceStat(this.shoot, 0.6f), STAT_SHOOT),
                this.calcularStatpowerup(reduceStat(this.defense,0.6f), STAT_DEFENSE), 
                this.calcularStatpowerup(reduceStat(this.technique, 0.6f), STAT_TECHNIQUE), 
                this.calcularStatpowerup(this.strength, STAT_STRENGTH),
                this.stamina);


			activatePowerup(0, player_num, id);
			if(powerup_fireball_on_shoot || powerup_fireball_on_control)
				setFireBoots(0, player_num, true);
        }
        else
        {
            setStatsPlayer(1,this.player_num,recalcularStat(this.speed),reduceStat(shoot,0.6f), 
                reduceStat(defense,0.6f),reduceStat(technique, 0.6f), this.strength, this.stamina);
        }
	}

    private float reduceStat(float stat, float porcent)
    {
        return stat*porcent;
    }

    private float recalcularStat(float stat)
    {
        return recalcularStatCustom(stat, 25.0f);
    }

    private float recalcularStat2(float stat)
    {
        return recalcularStatCustom(stat, 0.0f);
    }

    public float recalcularStatCustom(float stat, float minstat)
    {
        // Maps 0..99 linearly onto minstat..99: with minstat 25, speed 0 becomes 25, 99 stays 99
        // and 80 becomes about 84.8.
        return (minstat + (((99.0f - minstat) / 99.0f) * stat));
    }

    /// <summary>
    /// Reads this stat's bonus level from the player's power entry and marks the stats as powered.
    /// With the power inactive, the stat passes through unchanged.
    /// </summary>
    private float calcularStatpowerup(float stat, int type_stat)
    {
        if (powerup_active)
        {
            speedpowered = true;

            int val = Player.powerups_params[id - 2].powerup_stats[type_stat];
            
            return calcularStatpowerup(stat, val, false);
        }

        return stat;
    }


    /// <summary>
    /// Bonus levels 1 to 5 add 50, 100, 400, 600 and 10000, and any other level adds nothing.
    /// poner_a_full returns 99 outright. A remapped speed of 84.8 at level 1 becomes 134.8.
    /// </summary>
    private float calcularStatpowerup(float stat,int powerup, bool poner_a_full)
    {
        if (poner_a_full) return 99.0f;

        float incr = 0.0f;
        if (powerup == 1)
        {
            incr = 50.0f;
        }
        else if (powerup == 2)
        {
            incr = 100.0f;
        }
        else if (powerup == 3)
        {
            incr = 400.0f;
        }
        else if (powerup == 4)
        {
            incr = 600.0f;
        }
        else if (powerup == 5)
        {
            incr = 10000.0f;
        }
        else incr = 0.0f;

        return stat + incr;
    }


    public void updatePowerupLevel()
    {
        if (this.powerup==true)
        {
            // The first call only seeds the timestamp, so its delta is 0.
            if (time_powerup == 0)
            {
                time_powerup = Time.realtimeSinceStartup;
            }

            float time_delta = (Time.realtimeSinceStartup - time_powerup);
            time_powerup = Time.realtimeSinceStartup;

			// The timestamp advances before this return, so paused time is neither drained nor
			// refilled after unpausing.
			if (GlobalData.pauseState)
				return;
			
            if (this.powerup_active == true)
            {
				// Of these three tests only the last decides, so the block runs only for rocket
				// acceleration, id 11.
				if(id != POWERUP_GRAVITATIONAL_HOLE
					&& id != POWERUP_PETER_CECH
					&& id==POWERUP_ROCKET_ACCELERATION)
				{
					// While boosted stats are in effect, dropping below 90, 50 or 20 at stage 0, 1
					// or 2 resends plain stats by clearing powerup_active for that call only.
					// While unboosted, dropping below 60 or 30 at stage 0 or 1 resends boosted
					// stats and advances the stage.
					if(speedpowered == true)
					{
						if ((powerup_level < 90.0f && powerupcount == 0) 
							|| (powerup_level < 50.0f && powerupcount == 1) 
							|| (powerup_level < 20.0f && powerupcount == 2))
						{
							powerup_active=false;
							this.setStatsPlayer(player_num);
							speedpowered=false;
							powerup_active=true;
						}
					} else if ((powerup_level < 60.0f && powerupcount == 0)
						|| (powerup_level < 30.0f && powerupcount == 1)) {
						this.setStatsPlayer(player_num);
						speedpowered = true;
						powerupcount++;
					}	
				}

                // Ids 8 and 19 never drain while active. Other powers lose their spend rate per
                // second, so 25 per second empties a full level in 4 seconds.
                if (id != POWERUP_GRAVITATIONAL_HOLE && id != POWERUP_PETER_CECH)
                { //if not plain enchantement, decrease powerup
                    powerup_level -= powerup_spend_speed_per_second * time_delta;
                }

                if (powerup_level <= 0.0f)
                {
					speedpowered=false;
                    this.powerup_level = 0.0f;
                    this.powerup_active = false; // disabled due to no level
                    //stat back to normal
                    this.setStatsPlayer(player_num);

                }
            }
            else
            {
				speedpowered=false;
                powerup_level += powerup_recover_speed_per_second * time_delta;

                // Refill clamps at 100. At that point ids 8 and 19 reactivate themselves unless
                // Globals.player_controlled_id equals the power id.
                if (powerup_level > 100.0f)
                {
                    this.powerup_level = 100.0f;
                    if (this.id == POWERUP_GRAVITATIONAL_HOLE || id==POWERUP_PETER_CECH) //if plain enchandement activates itself
                    {
                        if (Globals.player_controlled_id != id) this.activatePowerup();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Cuts the power whatever its level and leaves it empty, so a full refill is needed before it
    /// can be reactivated.
    /// </summary>
    public void DisablePowerUp()
    {
		speedpowered=false;
        powerup_level = 0.0f;
        this.powerup_active = false; // disabled due to no level
        //stat back to normal
        this.setStatsPlayer(player_num);
    }
    public static	string	ShortenName(string name)
    {
        return name;
    }


    public string ShortenName()
    {
        return name;
    }

	/// <summary>
	/// aux is the integer mean of five stats, because the int sum is divided before conversion. The
	/// role adds weighted stats, then the total is divided by 5 and rounded. Speed 70, shoot 80,
	/// technique 60, defense 50 and strength 90 as F give 70+70+160+60 = 360, average 72. Unknown
	/// roles add aux again. rol must not be null.
	/// </summary>
	public	int	Average()
	{
		float aux;
		
		aux=(speed + shoot + technique + defense + strength) / 5;
		
		float res=aux;
		if (rol.Equals("G")) {
			res+=defense * 3 + strength;
		} else if (rol.Equals("D")) {
			res+=defense * 2 + strength+ speed;
		} else if (rol.Equals("M")) {
			res+=speed + technique * 2 + strength;
		} else if (rol.Equals("F")) {
			res+=speed + shoot * 2 + technique;
		} else {
			res+=aux;
		}
		average=Mathf.RoundToInt(res/5);
		return	(average);
	}

	/// <summary>
	/// Out-of-role players keep 10% of their average, and sanctioned or injured ones score 0. The
	/// result scales by stamina/99: average 72 in role at stamina 99 gives 72, out of role 7.2.
	/// </summary>
	public	float	lineupValue(string desiredRol)
	{
		float res=average;
        if (this.rol != desiredRol) res = (res * 0.1f);

		if(sanction>0 || injured>0) res=0;
        //finally we take into account stamina
        return res * (this.stamina / 99.0f); //normalize stamina
	}
}
