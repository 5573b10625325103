/// <summary>
/// Parameters of one power, as listed in Player.powerups_params.
/// </summary>
public class Powerup
{
	/// <summary>
	/// Holds the fixed settings of one power. The constructor takes them in field order, so calls
	/// must list them in that order.
	/// </summary>
	public float powerup_spend_speed_per_second;
	public float powerup_recover_speed_per_second;
	public float time_scale;
	public bool first_person_shoot;
	public bool fireball_on_shoot;
	public bool fireball_on_control;
	public bool power_usable_attack;
	public bool power_usable_defense;
	public bool power_usable_control;
	// Boost level per stat, in Player's STAT_ order.
	public int[] powerup_stats;
	public bool special;

	public Powerup(float spend, float recover, float timeScale, bool firstPersonShoot, bool fireballOnShoot,
		bool fireballOnControl, bool usableAttack, bool usableDefense, bool usableControl, int[] stats, bool isSpecial)
	{
		powerup_spend_speed_per_second = spend;
		powerup_recover_speed_per_second = recover;
		time_scale = timeScale;
		first_person_shoot = firstPersonShoot;
		fireball_on_shoot = fireballOnShoot;
		fireball_on_control = fireballOnControl;
		power_usable_attack = usableAttack;
		power_usable_defense = usableDefense;
		power_usable_control = usableControl;
		// The array is stored by reference, not copied, so later changes by the caller show here.
		powerup_stats = stats;
		special = isSpecial;
	}
}
