/*
 * Runs WebConnection's ship list sync, cache fallback, local result handling, game result upload
 * and news counter against a GameServer started for each test and set as the proxy for all web
 * requests. The server logs each request with its response, and Requests polls that log because
 * the calls do not all finish before they return. Load records through its callback whether the
 * list came from the cache; null means the callback never ran. Dispose stops the server.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

public class WebConnectionTests : GameTest, IDisposable
{
	/// <summary>
	/// The server is built with 0 and its real port is read back through Port for the proxy.
	/// </summary>
	readonly GameServer server = new GameServer(0);
	/// <summary>
	/// Stays null until loadSpaceshipData calls back.
	/// </summary>
	bool? fromCache;

	public WebConnectionTests()
	{
		server.Start();
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
	}

	public void Dispose() { server.Stop(); }

	/// <summary>
	/// Points requests at a local port where no server runs, so loading must fall back to the
	/// cache.
	/// </summary>
	static void NoServer() { WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9"); }

	void Load() { WebConnection.loadSpaceshipData(c => fromCache = c); }

	/// <summary>
	/// Polls up to 100 times, 50 ms apart, until count log lines mention page, then returns every
	/// matching line, even if fewer arrived.
	/// </summary>
	string[] Requests(string page, int count)
	{
		for (int i = 0; i < 100 && server.log.Count(l => l.Contains(page)) < count; i++)
			Thread.Sleep(50);
		return server.log.Where(l => l.Contains(page)).ToArray();
	}

	[Fact]
	public void ShipListSyncFillsTheListsAndSendsBackWhatWasSaved()
	{
		Load();
		// The first load comes from the server, not the cache.
		Assert.False(fromCache);
		Assert.Equal(new[] { 14, 16, 18, 23 }, WebConnection.spaceships.Select(s => s.id));
		Assert.Equal(24, WebConnection.spaceships_destroyed.Single().id);
		Assert.Equal(new[] { 2, 7 }, WebConnection.powerups_unlocked);
		Assert.Equal(5, WebConnection.news.Single().id);
		Assert.Equal("LOADING THE GALAXY...", LocaleManager.getLiteral("loading"));
		Assert.Equal(1, WebConnection.settings["command_centre_active"]);
		Assert.Equal("2026-12-01 12:00:00", WebConnection.lastdate);

		// Saving the checked data and marking news 5 read shapes the second request: it carries
		// nr=5, the alive ids, the escaped last date and, in test mode, testing=qa.
		WebConnection.preCheckData(false);
		WebConnection.saveCache(false);
		PlayerPrefs.SetString("news_read", "5");
		GlobalData.TestMode = true;
		Load();
		GlobalData.TestMode = false;

		Assert.Contains("spaceshiplist.php?v=2&nr=5&lang=en&alive=14,16,18,23&locale=en&lastdate=2026-12-01+12%3A00%3A00&testing=qa", Requests("spaceshiplist", 2)[1]);
		Assert.Contains("PORTUGAL", PlayerPrefs.GetString("spaceshiplist_cache"));
	}

	[Fact]
	public void WithoutServerTheCachedListLoads()
	{
		NoServer();
		// prefillCache stores a list that loads, with the server unreachable, as 13 ships.
		WebConnection.prefillCache();
		Load();
		Assert.True(fromCache);
		Assert.Equal(13, WebConnection.spaceships.Count);

		WebConnection.saveCache(true);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("spaceshiplist_alive"));
	}

	[Fact]
	public void BadJsonLoadsNothing()
	{
		NoServer();
		// Truncated JSON: the callback never runs, a parse error is printed and the list stays
		// empty.
		PlayerPrefs.SetString("spaceshiplist_cache", "{\"spaceships\":[");
		string output = Output(Load);
		Assert.Null(fromCache);
		Assert.Contains("parse error", output);
		Assert.Empty(WebConnection.spaceships);
	}

	[Fact]
	public void LocalResultsDestroyShipsThatWereAliveAndUnlockPowers()
	{
		// Ship 30 has 5 of the 3 wins needed for its power and is marked as helped.
		SpaceShipData helped = new SpaceShipData { id = 30, prize_for_all = 2, powerup = 9, victories_current = 5, victories_to_unlock_powerup = 3 };
		PlayerPrefs.SetInt("SpaceShipHelped_30", 1);
		Load();
		WebConnection.spaceships.Add(helped);
		PlayerPrefs.SetString("spaceshiplist_alive", "14,23");
		PlayerPrefs.SetInt("ship_vict_14", 4);
		PlayerPrefs.SetInt("ship_lose_14", 1);
		PlayerPrefs.SetInt("ship_vict_16", 5);
		PlayerPrefs.SetInt("ship_vict_23", 3);
		PlayerPrefs.SetInt("ship_lose_23", 1);
		WebConnection.preCheckData(false);

		// 14: 3 net wins of 3, alive before: destroyed, its power 3 unlocked. 16: 5 of 5 but not
		// in the saved alive list: not shown. 23: 2 of 4: stays, its power 4 unlocked. 30: helped and
		// destroyed, its power 9 unlocked and counted once however often the list loads.
		Assert.Equal(new[] { 24, 14 }, WebConnection.spaceships_destroyed.Select(s => s.id));
		Assert.Equal(new[] { 18, 23 }, WebConnection.spaceships.Select(s => s.id));
		Assert.Equal("3,12,4,9", PlayerPrefs.GetString("LocalPowerups"));
		Assert.Equal(new[] { 2, 7, 3, 12, 4, 9 }, WebConnection.powerups_unlocked);
		// A second load and check of the same helped ship leaves SpaceShipsHelpedDestroyed at 1.
		Load();
		WebConnection.spaceships.Add(helped);
		WebConnection.preCheckData(false);
		Assert.Equal(1, PlayerPrefs.GetInt("SpaceShipsHelpedDestroyed"));
	}

	[Fact]
	public void GameResultIsSentWithTheIssuedKey()
	{
		WebConnection.startGameResultProcess(14, "player1", 3, 1);

		// Log lines end with " -> " and the response, so the issued key is read from the getnewkey
		// line and must appear in the game result request.
		string key = Requests("getnewkey", 1).Single().Split(" -> ")[1];
		string result = Requests("gameresult", 1).Single();
		Assert.Contains("gameresult.php?id=14&user=player1&current=3&result=1&key=" + key + "&chk=", result);
		Assert.EndsWith("-> 1", result);
	}

	[Fact]
	public void NewsReadIsCountedOnce()
	{
		WebConnection.increaseNewsCounter(5);
		Assert.EndsWith("-> 1", Requests("updatecount", 1).Single());
		// The first call sends updatecount, gets 1 back and adds 5 to news_read.
		Assert.Contains("5", PlayerPrefs.GetString("news_read").Split(','));

		WebConnection.increaseNewsCounter(5);
		// The wait gives a second request time to arrive; none may.
		Thread.Sleep(300);
		Assert.Single(Requests("updatecount", 1));
	}
}
