using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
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
		WebConnection.powerups_unlocked.Add(2);
		AlineacioController lineup = Add<AlineacioController>("lineup");
		lineup.playButton = Add<UIButton>("play", lineup.transform);
		lineup.exitButton = Add<UIButton>("exit", lineup.transform);
		lineup.playerFolder = Scenes.Make("players", lineup.transform).transform;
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
		Assert.True(GlobalData.team1.players[0].powerup);
		Assert.False(GlobalData.team1.players[1].powerup);
		Assert.Contains("activatePowerup(0, 0, 2)", output);
		Assert.Contains("setStatsPlayer(1, 10, ", output);
		Assert.Contains("[Audio] play whistle", output);
	}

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
		Assert.Equal(25 + 74f / 99 * 93, SpeedsSent(output).Single(), 1);
		Runtime.Run(2f);
		p.updatePowerupLevel();
		Assert.Equal(10f, p.powerup_level, 2);
	}

	[Fact]
	public void PowerActivatesOnlyWhenOwnedInactiveAndFull()
	{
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
		Assert.Equal("Kompany", team.MakeSubstitution(8).name);
		Assert.Same(team.players[8], team.all_players.Single(p => p.name == "Kompany"));
		Assert.Equal("Rooney", team.MakeSubstitution(9).name);
		Assert.Equal("Casillas", team.MakeSubstitution(10).name);
		Assert.Same(team.goalkeeper, team.all_players.Last());
		Assert.Equal("Ivanovic", team.MakeSubstitution(8).name);
		Assert.Equal(1, silva.injured);
	}
}
