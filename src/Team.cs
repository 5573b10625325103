/// <summary>
/// A squad: ten outfield slots and the goalkeeper (slot 10) on the field, the rest on the bench.
/// </summary>
public class Team
{
	public Player[] players = new Player[10];
	public Player goalkeeper;
	public Player[] all_players;
	public bool keeperCollision;
	public int goals;

	/// <summary>
	/// Puts the first ten outfield players and the first goalkeeper of the squad on the field.
	/// </summary>
	public Team(Player[] squad)
	{
		all_players = squad;
		int n = 0;
		foreach (Player p in squad)
		{
			if (p.rol == "G")
			{
				if (goalkeeper == null)
					goalkeeper = p;
			}
			else if (n < players.Length)
				players[n++] = p;
		}
	}

	/// <summary>
	/// The human squad, players 2 to 19 (power ids), keepers 8 and 19: id, name, short name, team,
	/// captain, role, speed, shoot, technique, defense, strength, height in cm.
	/// </summary>
	public static Team getHumanTeamOnly()
	{
		return new Team(new Player[] {
			new Player(2, "Messi", "Messi", 0, true, "F", 90, 92, 95, 35, 60, 169),
			new Player(3, "Cristiano", "Cristiano", 0, false, "F", 93, 94, 88, 35, 80, 185),
			new Player(4, "Wu Lei", "Wu Lei", 0, false, "F", 85, 80, 78, 30, 60, 174),
			new Player(5, "Gotze", "Gotze", 0, false, "M", 80, 78, 88, 50, 60, 176),
			new Player(6, "Moses", "Moses", 0, false, "M", 86, 72, 76, 55, 70, 177),
			new Player(7, "Oscar", "Oscar", 0, false, "M", 78, 76, 86, 55, 60, 179),
			new Player(8, "Cech", "Cech", 0, false, "G", 50, 30, 60, 88, 85, 196),
			new Player(9, "Elsa", "Elsa", 0, false, "M", 80, 70, 84, 60, 55, 168),
			new Player(10, "Falcao", "Falcao", 0, false, "F", 82, 90, 80, 35, 75, 177),
			new Player(11, "Silva", "Silva", 0, false, "D", 75, 45, 70, 90, 85, 183),
			new Player(12, "Donovan", "Donovan", 0, false, "F", 84, 82, 80, 40, 65, 173),
			new Player(13, "Rooney", "Rooney", 0, false, "F", 80, 88, 82, 50, 85, 176),
			new Player(14, "Kompany", "Kompany", 0, false, "D", 70, 45, 65, 90, 90, 190),
			new Player(15, "Lahm", "Lahm", 0, false, "D", 80, 55, 80, 88, 60, 170),
			new Player(16, "Kerzhakov", "Kerzhakov", 0, false, "F", 80, 85, 75, 35, 70, 176),
			new Player(17, "Chung-yong", "Chung-yong", 0, false, "M", 84, 70, 80, 50, 60, 180),
			new Player(18, "Ivanovic", "Ivanovic", 0, false, "D", 74, 50, 65, 86, 88, 188),
			new Player(19, "Casillas", "Casillas", 0, false, "G", 55, 30, 60, 90, 75, 185)
		});
	}

	Player inSlot(int slot)
	{
		return slot == 10 ? goalkeeper : players[slot];
	}

	bool onField(Player p)
	{
		return p == goalkeeper || System.Array.IndexOf(players, p) >= 0;
	}

	/// <summary>
	/// Replaces the player in the slot (10: goalkeeper) by the bench player with the best
	/// lineupValue for the leaving player's role, and returns the new player. The leaving player is
	/// injured, so he is not chosen again.
	/// </summary>
	public Player MakeSubstitution(int slot)
	{
		Player leaving = inSlot(slot);
		Player best = null;
		foreach (Player p in all_players)
			if (!onField(p) && (best == null || p.lineupValue(leaving.rol) > best.lineupValue(leaving.rol)))
				best = p;

		leaving.injured = 1;
		if (slot == 10)
			goalkeeper = best;
		else
			players[slot] = best;
		return best;
	}

	/// <summary>
	/// Marks which players on the field carry a usable power (team 0 only, when it is unlocked) and
	/// sends every slot's stats to the match logic.
	/// </summary>
	public void updatePowerUps()
	{
		for (int slot = 0; slot <= 10; slot++)
		{
			Player p = inSlot(slot);
			p.powerup = p.id_team == 0 && WebConnection.powerups_unlocked.Contains(p.id);
			p.setStatsPlayer(slot);
		}
	}
}
