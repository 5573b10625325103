/*
 * Builds match-scene objects for the tests: an audio controller whose clips carry readable names,
 * the ball with its effect children, a player figure with its heads, effects and fall zone, an
 * all-alien team, and a whole match. Match sets both teams in GlobalData before it activates
 * Globals, then adds the audio and the ball, which is what Figure's summary says a figure needs to
 * start. Each builder assigns its fields and activates its object last.
 */
using UnityEngine;
using static Scenes;

/// <summary>
/// The match scene's objects as the tests need them, built as the Unity scene holds them.
/// </summary>
public static class MatchScene
{
	/// <summary>
	/// Names clips from 1, so Clips("kick", 2) gives kick1 and kick2, each 0.5 s long.
	/// </summary>
	static AudioClip[] Clips(string name, int n)
	{
		AudioClip[] clips = new AudioClip[n];
		for (int i = 0; i < n; i++)
			clips[i] = new AudioClip(name + (i + 1), 0.5f);
		return clips;
	}

	public static AudioController Audio()
	{
		// Every clip and source is assigned before the controller is activated at the end.
		AudioController audio = Add<AudioController>("AudioController", null);
		audio.kick = Clips("kick", 2);
		audio.tackle = Clips("tackle", 2);
		audio.fallHuman = Clips("fallHuman", 2);
		audio.fallAlien = Clips("fallAlien", 1);
		audio.powerups = Clips("power", 3);
		audio.whistle = new AudioClip("whistle", 1f);
		audio.collisionBars = new AudioClip("bars", 1f);
		audio.collisionValla = new AudioClip("wall", 1f);
		audio.collisionNet = new AudioClip("net", 1f);
		audio.local_goal = new AudioClip("localGoal", 3f);
		audio.visitor_goal = new AudioClip("visitorGoal", 3f);
		audio.buuh = new AudioClip("boo", 3f);
		audio.casigol1 = new AudioClip("nearMiss1", 1f);
		audio.casigol2 = new AudioClip("nearMiss2", 1f);
		audio.casigol3 = new AudioClip("nearMiss3", 1f);
		// Human and floor collisions go through AudioSources of their own rather than clip fields.
		audio.collisionHumans = Add<AudioSource>("humans", audio.transform);
		audio.collisionHumans.clip = new AudioClip("humans", 1f);
		audio.collisionFloor = Add<AudioSource>("floor", audio.transform);
		audio.collisionFloor.clip = new AudioClip("floor", 1f);
		audio.gameObject.SetActive(true);
		return audio;
	}

	/// <summary>CompleteBall with its effects; the ball itself is the "ball" child.</summary>
	public static BallFX Ball()
	{
		BallFX fx = Add<BallFX>("CompleteBall", null);
		Transform t = fx.transform;
		fx.fx_fire = Scenes.Make("fire", t);
		fx.fx_heat = Scenes.Make("heat", t);
		fx.fx_neutrons = Scenes.Make("neutrons", t);
		fx.fx_hit = Scenes.Make("hit", t);
		fx.fx_hit_p1 = Add<ParticleSystem>("hit1", fx.fx_hit.transform);
		fx.fx_hit_p2 = Add<ParticleSystem>("hit2", fx.fx_hit.transform);
		fx.shadow_normal = Add<Renderer>("shadow", t).gameObject;
		fx.shadow_heat = Scenes.Make("shadowHeat", t);
		fx.shadow_fire = Scenes.Make("shadowFire", t);
		fx.shadow_neutrons = Scenes.Make("shadowNeutrons", t);
		Add<SphereCollider>("ball", t).radius = 1f;
		// Only the six effect and effect-shadow objects start inactive; the hit effect and the
		// normal shadow stay active.
		foreach (GameObject effect in new[] { fx.fx_fire, fx.fx_heat, fx.fx_neutrons, fx.shadow_heat, fx.shadow_fire, fx.shadow_neutrons })
			effect.SetActive(false);
		fx.gameObject.SetActive(true);
		return fx;
	}

	/// <summary>
	/// One child per head goes under "models", and MatchTests expects exactly one of them to be
	/// active for the figure's player.
	/// </summary>
	static readonly string[] heads = { "messi", "cris", "wulei", "gotze", "moses", "oscar", "cech", "elsa", "falcao",
		"silva", "donovan", "rooney", "kompany", "lahm", "kerzkakov", "chungyong", "ivanovic", "casillas" };
	static readonly string[] effects = { "FX_aura", "FX_aura_rooney", "FX_ice_wall", "FX_space", "FX_pyramid", "FX_black_hole",
		"FX_explosion", "FX_supersonic_vel", "FX_aura_gotze", "FX_gravity_ball", "FX_laser", "FX_teleport" };

	/// <summary>An outfield figure with its heads, effects and trigger collider, awake with its player.</summary>
	public static AnimationController Figure(string name, Player player, int team, int slot)
	{
		GameObject go = Scenes.Make(name);
		go.AddComponent<Animator>();
		go.AddComponent<SphereCollider>().radius = 1f;
		AnimationController ac = go.AddComponent<AnimationController>();
		ac.team_id = team;
		ac.player_num = slot;
		Transform models = Scenes.Make("models", go.transform).transform;
		foreach (string head in heads)
			Scenes.Make(head, models);
		Transform fx = Scenes.Make("FX", go.transform).transform;
		foreach (string effect in effects)
			Scenes.Make(effect, fx);
		// The ice effect gets a particle system of its own under FX_ice_wall.
		Add<ParticleSystem>("ice", fx.FindChild("FX_ice_wall"));
		ac.head = Scenes.Make("head", go.transform).transform;

		// The fall zone is a separate root object tagged player_fall; the tests later look for it
		// as "zone(Clone)".
		GameObject zone = Scenes.Make("zone");
		zone.tag = "player_fall";
		zone.AddComponent<SphereCollider>();
		zone.AddComponent<PlayerFallCollider>();
		ac.player_bomb_collider = zone;

		// The figure is activated before setPlayer is called.
		go.SetActive(true);
		ac.setPlayer(player);
		return ac;
	}

	public static Team Aliens()
	{
		// Thirteen players with ids 30 to 42; the first and last are "G", the rest "F", and every
		// other value is the same for all.
		Player[] squad = new Player[13];
		for (int i = 0; i < squad.Length; i++)
			squad[i] = new Player(30 + i, "Alien" + i, "A" + i, 1, false, i == 0 || i == 12 ? "G" : "F", 60, 60, 60, 60, 60, 200);
		return new Team(squad);
	}

	/// <summary>Globals, audio, ball and both teams: what a figure needs to start.</summary>
	public static Globals Match()
	{
		GlobalData.team1 = Team.getHumanTeamOnly();
		GlobalData.team2 = Aliens();
		Globals globals = Add<Globals>("Globals", null);
		globals.gameObject.SetActive(true);
		Audio();
		Ball();
		return globals;
	}
}
