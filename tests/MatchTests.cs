/*
 * Tests the match flow: the lineup screen and its power panel, the preview that starts play,
 * powerup drain, recharge and activation rules, player values and substitutions, figure states,
 * the power zone, keeper collisions and the queued announcement panels. Most tests work on
 * GlobalData's shared teams and on the lines the match logic writes to standard output, captured
 * with Output. SpeedsSent pulls the speed sent for team 0 player 0 from that output so boosted and
 * plain values can be compared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>
	/// Builds the power panel with its labels, sprites and back button, inactive until a player is
	/// clicked.
	/// </summary>
	static PowerInfoController Info(Transform parent)
	{
		PowerInfoController info = Add<PowerInfoController>("info", parent);
		Transform t = info.transform;
		info.title = Add<UILabel>("title", t);
		info.power = Add<UILabel>("power", t);
		info.description = Add<UILabel>("description", t);
		info.face = Add<UISprite>("face", t);
		info.icon = Add<UISprite>("icon", t);
		info.backButton = Add<UIButton>("back", t);
		info.avaialble = Add<UILabel>("available", t);
		info.colorAvailable = Color.green;
		info.colorUnavailable = Color.red;
		info.gameObject.SetActive(false);
		return info;
	}

	[Fact]
	public void LineupShowsTheElevenAndThePowerOfTheClickedPlayer()
	{
		GlobalData.team1 = Team.getHumanTeamOnly();
		// Only powerup 2 is unlocked, so the keeper's power_8 shows at half alpha and reads LOCKED
		// in red.
		WebConnection.powerups_unlocked.Add(2);
		AlineacioController lineup = Add<AlineacioController>("lineup");
		lineup.playButton = Add<UIButton>("play", lineup.transform);
		lineup.exitButton = Add<UIButton>("exit", lineup.transform);
		lineup.playerFolder = Scenes.Make("players", lineup.transform).transform;
		// Slots are created in reverse order, so the test looks them up by name rather than by
		// array position.
		lineup.playerFolderChildren = Enumerable.Range(0, 11).Reverse().Select(i =>
		{
			Transform slot = Add<AlineacioPlayer>("_bPlayer" + i, lineup.playerFolder).transform;
			Add<UILabel>("_lName", Add<UISprite>("_sPastilla", Add<UISprite>("_sFace", slot).transform).transform);
			Add<UISprite>("_sPower", slot);
			return slot;
		}).ToArray();
		lineup.powerInfo = Info(lineup.transform);
		lineup.gameObject.SetActive(true);

		lineup.Fill();
		Transform first = lineup.playerFolder.FindChild("_bPlayer0"), keeper = lineup.playerFolder.FindChild("_bPlayer10");
		Assert.Equal("Messi", first.FindChild("_sFace/_sPastilla/_lName").GetComponent<UILabel>().text);
		Assert.Equal("messi", first.FindChild("_sFace").GetComponent<UISprite>().spriteName);
		Assert.Equal(1f, first.FindChild("_sPower").GetComponent<UISprite>().alpha);
		Assert.Equal("cech", keeper.FindChild("_sFace").GetComponent<UISprite>().spriteName);
		Assert.Equal("power_8", keeper.FindChild("_sPower").GetComponent<UISprite>().spriteName);
		Assert.Equal(0.5f, keeper.FindChild("_sPower").GetComponent<UISprite>().alpha);

		// The clicked slot is selected first, and hideInfo must leave it selected.
		UICamera.selectedObject = keeper.gameObject;
		keeper.gameObject.SendMessage("OnClick");
		PowerInfoController info = lineup.powerInfo;
		Assert.True(info.gameObject.activeSelf);
		Assert.False(lineup.playerFolder.gameObject.activeSelf);
		Assert.False(lineup.playButton.isEnabled || lineup.exitButton.isEnabled);
		Assert.Equal("CECH POWER", info.title.text);
		Assert.Equal("Power: Gravitational Hole", info.power.text);
		Assert.Equal("[b]Description[/b]: The keeper's hands swallow every shot. Lasts 4 s, recharges in 20 s.", info.description.text);
		Assert.Equal("LOCKED", info.avaialble.text);
		Assert.Equal(Color.red, info.avaialble.color);

		lineup.hideInfo();
		Assert.True(lineup.playerFolder.gameObject.activeSelf && lineup.playButton.isEnabled);
		Assert.Same(keeper.gameObject, UICamera.selectedObject);
	}

	[Fact]
	public void PreviewEndsAfterTheLineupClosesAndStartsTheMatch()
	{
		Globals globals = MatchScene.Match();
		WebConnection.powerups_unlocked.Add(2);
		GameObject rig = Scenes.Make("rig");
		rig.AddComponent<Animator>();
		CameraPreview preview = Add<CameraPreview>("preview", rig.transform);
		preview.gameObject.AddComponent<Animation>().AddClip("flyover", 10f);
		preview.globals = globals;
		preview.timePreview = 30f;
		preview.lineup_UI = Scenes.Make("lineup", rig.transform);
		rig.SetActive(true);

		Runtime.Run(2f);
		Assert.Equal("flyover", preview.animation.playing);
		preview.lineup_UI.SetActive(false);
		// A space press held from the moment the lineup closes does not end the preview; a fresh
		// press after releasing does.
		Input.SetKey(KeyCode.Space, true);
		Runtime.Run(0.5f);
		Assert.True(CameraPreview.is_active);

		Input.SetKey(KeyCode.Space, false);
		Runtime.Run(0.6f);
		Input.SetKey(KeyCode.Space, true);
		string output = Output(() => Runtime.Frame());
		Assert.False(CameraPreview.is_active);
		Assert.False(preview.gameObject.activeSelf);
		Assert.Null(preview.animation.playing);
		// Starting play turns on the powerup only for player 0, whose power is the unlocked 2,
		// sends stats for team 1 player 10 and blows the whistle.
		Assert.True(GlobalData.team1.players[0].powerup);
		Assert.False(GlobalData.team1.players[1].powerup);
		Assert.Contains("activatePowerup(0, 0, 2)", output);
		Assert.Contains("setStatsPlayer(1, 10, ", output);
		Assert.Contains("[Audio] play whistle", output);
	}

	/// <summary>
	/// Takes the third argument of every setStatsPlayer(0, 0, ...) line; Single in the tests then
	/// demands exactly one send.
	/// </summary>
	static float[] SpeedsSent(string output)
	{
		return Regex.Matches(output, @"setStatsPlayer\(0, 0, ([\d.]+),").Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	[Fact]
	public void PowerDrainsWhileActiveAndRecoversAfterwardsWithBoostedStats()
	{
		Player p = Team.getHumanTeamOnly().players[1];
		p.powerup = true;
		p.activatePowerup();
		Assert.True(p.powerup_active);

		Runtime.Frame();
		string output = Output(() =>
		{
			p.setStatsPlayer(0);
			for (int i = 0; i < 61; i++)
			{
				p.updatePowerupLevel();
				Runtime.Frame();
			}
		});
		// Warp speed: 15 a second down from 100 for 2 s, speed boosted by 400.
		Assert.Equal(70f, p.powerup_level, 2);
		Assert.Equal(25 + 74f / 99 * 93 + 400, SpeedsSent(output).Single(), 1);

		// Two seconds of pause leave the level where it was.
		GlobalData.pauseState = true;
		Runtime.Run(2f);
		p.updatePowerupLevel();
		Assert.Equal(70f, p.powerup_level, 2);
		GlobalData.pauseState = false;

		output = Output(() =>
		{
			while (p.powerup_active)
			{
				Runtime.Frame();
				p.updatePowerupLevel();
			}
		});
		// Once the power ends, the stats are sent again without the 400 boost, and two seconds
		// later the level has recovered to 10.
		Assert.Equal(25 + 74f / 99 * 93, SpeedsSent(output).Single(), 1);
		Runtime.Run(2f);
		p.updatePowerupLevel();
		Assert.Equal(10f, p.powerup_level, 2);
	}

	[Fact]
	public void PowerActivatesOnlyWhenOwnedInactiveAndFull()
	{
		// Activation needs the power to be owned and the level to be at 100; 99 is not enough.
		Player p = Team.getHumanTeamOnly().players[0];
		p.activatePowerup();
		Assert.False(p.powerup_active);

		p.powerup = true;
		p.powerup_level = 99f;
		p.activatePowerup();
		Assert.False(p.powerup_active);

		p.powerup_level = 100f;
		p.activatePowerup();
		Assert.True(p.powerup_active);
	}

	[Fact]
	public void KeeperPowersActivateThemselvesUnlessControlled()
	{
		Player cech = Team.getHumanTeamOnly().goalkeeper;
		cech.powerup = true;
		cech.powerup_level = 99f;
		Globals.player_controlled_id = 8;
		// While player_controlled_id is 8 the keeper's power never starts on its own; with 2 it
		// starts once full, and 5 s later the level is back at 100.
		for (int i = 0; i < 15; i++) { cech.updatePowerupLevel(); Runtime.Frame(); }
		Assert.False(cech.powerup_active);

		Globals.player_controlled_id = 2;
		cech.updatePowerupLevel();
		Runtime.Frame();
		cech.updatePowerupLevel();
		Assert.True(cech.powerup_active);
		Runtime.Run(5f);
		cech.updatePowerupLevel();
		Assert.Equal(100f, cech.powerup_level);
	}

	[Fact]
	public void RocketAccelerationResendsItsStatsInStages()
	{
		Player rocket = Team.getHumanTeamOnly().players[8];
		Assert.Equal(11, rocket.id);
		rocket.powerup = true;
		rocket.activatePowerup();
		string output = Output(() =>
		{
			rocket.setStatsPlayer(0);
			for (int i = 0; i < 40; i++)
			{
				rocket.updatePowerupLevel();
				Runtime.Frame(1f / 60);
			}
		});
		// Boosted by 10000, then plain below 90, boosted below 60, plain below 50, boosted below
		// 30, plain below 20 and plain when empty.
		Assert.Equal(new[] { true, false, true, false, true, false, false }, SpeedsSent(output).Select(s => s > 10000));
	}

	[Fact]
	public void AverageWeighsTheRoleAndLineupValueTheFitness()
	{
		Player silva = Team.getHumanTeamOnly().players[8];
		// The value in role "D" equals the average of 83 and in role "F" is a tenth of it; stamina
		// 33 cuts it to a third, and any injury makes it 0.
		Assert.Equal(83, silva.Average());
		Assert.Equal(83f, silva.lineupValue("D"), 3);
		Assert.Equal(8.3f, silva.lineupValue("F"), 3);
		silva.stamina = 33;
		Assert.Equal(83f / 3, silva.lineupValue("D"), 3);
		silva.injured = 1;
		Assert.Equal(0f, silva.lineupValue("D"));
	}

	[Fact]
	public void SubstitutionBringsTheBestBenchPlayerForTheRole()
	{
		Team team = Team.getHumanTeamOnly();
		Player silva = team.players[8];
		// Each substitution returns the incoming player and puts them at the same index; bringing
		// in the keeper moves the goalkeeper to the end of all_players, and the player taken off
		// at 8 is marked injured.
		Assert.Equal("Kompany", team.MakeSubstitution(8).name);
		Assert.Same(team.players[8], team.all_players.Single(p => p.name == "Kompany"));
		Assert.Equal("Rooney", team.MakeSubstitution(9).name);
		Assert.Equal("Casillas", team.MakeSubstitution(10).name);
		Assert.Same(team.goalkeeper, team.all_players.Last());
		Assert.Equal("Ivanovic", team.MakeSubstitution(8).name);
		Assert.Equal(1, silva.injured);
	}

	static bool HeadShown(AnimationController figure, string head)
	{
		Transform models = figure.transform.FindChild("models");
		// Single also fails the test when more or fewer than one head is active.
		return Enumerable.Range(0, models.childCount).Select(models.GetChild).Single(t => t.gameObject.activeSelf).name == head;
	}

	[Fact]
	public void FigureAnimatesShootsAndIsSubstitutedWhenInjured()
	{
		MatchScene.Match();
		BallFX ball = GameObject.Find("CompleteBall").GetComponent<BallFX>();
		ball.transform.position = new Vector3(100, 50, 100);
		Player donovan = GlobalData.team1.players[9];
		AnimationController figure = MatchScene.Figure("player9", donovan, 0, 9);
		Assert.True(HeadShown(figure, "donovan"));
		Assert.Equal(50f * 173 / 180, figure.transform.localScale.x, 3);
		Runtime.Frame();

		// Shooting plays runshot and kick1, starts the ball's hit particles and turns the head on
		// the next frame.
		string output = Output(() => figure.setState(AnimationController.SHOOTING));
		Assert.True(figure.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("runshot"));
		Assert.Contains("[Audio] play kick1", output);
		Assert.True(ball.fx_hit_p1.isPlaying);
		Runtime.Frame();
		Assert.NotEqual(Quaternion.identity.eulerAngles, figure.head.localRotation.eulerAngles);

		figure.setState(AnimationController.INJURED);
		Assert.True(figure.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("walk_injured"));
		// The bandaged state substitutes the player: the figure now holds the incoming player at
		// the same index, with one game played, the matching head, and stats sent for slots 9 and
		// 10.
		output = Output(() => figure.setState(AnimationController.INJURED_BAND));
		Player rooney = figure.GetPlayer();
		Assert.Equal("Rooney", rooney.name);
		Assert.Same(rooney, GlobalData.team1.players[9]);
		Assert.Equal(1, rooney.games_played);
		Assert.True(HeadShown(figure, "rooney"));
		Assert.Contains("setStatsPlayer(0, 9, ", output);
		Assert.Contains("setStatsPlayer(0, 10, ", output);
	}

	[Fact]
	public void PowerZoneFollowsItsPlayerKnocksDownRivalsAndTimesOut()
	{
		MatchScene.Match();
		Player rooney = GlobalData.team1.all_players.Single(p => p.id == 13);
		AnimationController figure = MatchScene.Figure("player3", rooney, 0, 3);
		AnimationController alien = MatchScene.Figure("Alien2", GlobalData.team2.players[2], 1, 2);
		alien.transform.position = new Vector3(150, 0, 0);
		Runtime.Frame();

		rooney.powerup = true;
		rooney.activatePowerup();
		// checkPlayer returns -1 until startExplosion, and the power owner's id 13 afterwards.
		Assert.Equal(-1, figure.checkPlayer(false));
		figure.startExplosion();
		Assert.Equal(13, figure.checkPlayer(false));
		Assert.True(figure.transform.FindChild("FX/FX_aura_rooney").gameObject.activeSelf);

		string output = Output(() => Runtime.Run(0.2f));
		Assert.DoesNotContain("setPlayerKO", output);
		// The rival at x = 150 is out of reach until the figure moves to x = 100; the zone follows
		// it, knocks down only team 1 player 2, and is destroyed within 4 s.
		figure.transform.position = new Vector3(100, 0, 0);
		output = Output(() => Runtime.Run(0.2f));
		Assert.Equal(new Vector3(100, 0, 0), GameObject.Find("zone(Clone)").transform.position);
		Assert.Contains("setPlayerKO(1, 2)", output);
		Assert.DoesNotContain("setPlayerKO(0", output);

		Runtime.Run(4f);
		Assert.Null(GameObject.Find("zone(Clone)"));
	}

	[Fact]
	public void KeeperCollisionIsMarkedForTheKeepersTeam()
	{
		MatchScene.Match();
		collision keeper = Add<SphereCollider>("keeperHands").gameObject.AddComponent<collision>();
		// The keeper belongs to team 1, so a ball 0.5 units from it marks team2's flag and not
		// team1's.
		keeper.team = 1;
		keeper.transform.position = new Vector3(0, 0, 50);
		keeper.gameObject.SetActive(true);
		Runtime.Frame();
		Assert.False(GlobalData.keeperCollision);

		GameObject.Find("CompleteBall").transform.position = new Vector3(0, 0, 49.5f);
		Runtime.Frame();
		Assert.True(GlobalData.keeperCollision);
		Assert.True(GlobalData.team2.keeperCollision);
		Assert.False(GlobalData.team1.keeperCollision);
	}

	[Fact]
	public void AnnouncementsShowOnePanelAtATimeAndWaitWhilePaused()
	{
		GlobalData.team1 = Team.getHumanTeamOnly();
		GlobalData.team2 = MatchScene.Aliens();
		InfoGolWindow goal = Add<InfoGolWindow>("goal");
		goal.window = Add<UISprite>("window", goal.transform);
		goal.nameLabel = Add<UILabel>("name", goal.transform);
		goal.faceSprite = Add<UISprite>("face", goal.transform);
		goal.puntuacio = Add<UILabel>("score", goal.transform);
		InfoInjuryWindow injury = Add<InfoInjuryWindow>("injury");
		injury.window = Add<UISprite>("window", injury.transform);
		injury.nameLabel = Add<UILabel>("name", injury.transform);
		injury.faceSprite = Add<UISprite>("face", injury.transform);
		InfoSubsWindow subs = Add<InfoSubsWindow>("subs");
		subs.window = Add<UISprite>("window", subs.transform);
		subs.inLabel = Add<UILabel>("in", subs.transform);
		subs.outLabel = Add<UILabel>("out", subs.transform);
		subs.inFace = Add<UISprite>("inFace", subs.transform);
		subs.outFace = Add<UISprite>("outFace", subs.transform);
		foreach (MonoBehaviour panel in new MonoBehaviour[] { goal, injury, subs })
			panel.gameObject.SetActive(true);
		Runtime.Frame();

		// A goal at 2700 is shown as 45', that is 2700 / 60, scored by the first player, with the
		// score 1-0.
		GlobalData.stats_goals_minutes = new[] { 2700 };
		GlobalData.stats_goals_teams = new[] { 0 };
		GlobalData.stats_goals_player = new[] { 0 };
		GlobalData.team1.goals = 1;
		InfoGolWindow.AddGoal();
		InfoInjuryWindow.AddInjury(GlobalData.team1.players[1]);
		InfoSubsWindow.AddSubstitution(GlobalData.team1.players[2], GlobalData.team1.players[3]);
		// The three panels are queued during a pause, and nothing shows for that second.
		GlobalData.pauseState = true;
		Runtime.Run(1f);
		Assert.False(InfoGolWindow.isVisible() || InfoInjuryWindow.isVisible() || InfoSubsWindow.isVisible());
		GlobalData.pauseState = false;

		List<string> shown = new List<string>();
		for (int i = 0; i < 13 * 30; i++)
		{
			Runtime.Frame();
			string now = (InfoGolWindow.isVisible() ? "goal " : "") + (InfoInjuryWindow.isVisible() ? "injury " : "") + (InfoSubsWindow.isVisible() ? "subs " : "");
			if (now != string.Empty && (shown.Count == 0 || shown.Last() != now))
				shown.Add(now);
			if (i == 7)
				Assert.Equal((-0.5f + 8 / 30f) * Screen.height, goal.window.transform.localPosition.y, 0);
		}
		// The panels appear one at a time, in the order they were queued.
		Assert.Equal(new[] { "goal ", "injury ", "subs " }, shown);
		Assert.Equal("Messi (45')", goal.nameLabel.text);
		Assert.Equal("1-0", goal.puntuacio.text);
		Assert.Equal("cris", injury.faceSprite.spriteName);
		Assert.Equal("Wu Lei", subs.inLabel.text);
		Assert.Equal(-0.5f, subs.window.bottomAnchor.relative);
	}
}
