using UnityEngine;

/// <summary>
/// Match state shared by the scripts, plus helpers for object numbers, device fields and the power
/// names, icons and faces shown in the interface.
/// </summary>
public static class GlobalData
{
	public static bool keeperCollision;
	public static Team team1;
	public static Team team2;
	public static bool pauseState;
	public static int DurationMinutes = 5;
	public static float forceBall;
	public static float ballVelocity;
	public static Vector3 destinationGoal;

	// One entry per goal, in order: the second it was scored, the scoring team (0 or 1) and the
	// scorer's slot (negative for a player of the other team).
	public static int[] stats_goals_minutes = new int[0];
	public static int[] stats_goals_teams = new int[0];
	public static int[] stats_goals_player = new int[0];

	public static bool TestMode;
	public static string secret_key = "YOUR_SECRET_KEY";
	public static string secret_key2 = "YOUR_SECRET_KEY2";

	/// <summary>
	/// Head names by power id minus 2, as AnimationController.Awake maps the head models.
	/// </summary>
	static readonly string[] faces = { "messi", "cris", "wulei", "gotze", "moses", "oscar", "cech", "elsa", "falcao",
		"silva", "donovan", "rooney", "kompany", "lahm", "kerzkakov", "chungyong", "ivanovic", "casillas" };

	/// <summary>
	/// The digits in an object's name, e.g. "_bPlayer10" gives "10".
	/// </summary>
	public static string getNumber(string name)
	{
		string digits = string.Empty;
		foreach (char c in name)
			if (char.IsDigit(c))
				digits += c;
		return digits;
	}

	public static string getDeviceInfo(string field)
	{
		return new AndroidJavaClass("android.os.Build").GetStatic<string>(field);
	}

	/// <summary>
	/// Localized power name, icon sprite and face sprite for power ids 2 to 19; empty strings for
	/// any other id.
	/// </summary>
	public static void getGUIPowerUp(int id, ref string name, ref string icon, ref string face)
	{
		bool known = id >= 2 && id <= 19;
		name = known ? LocaleManager.getLiteral("power_name_" + id) : string.Empty;
		icon = known ? "power_" + id : string.Empty;
		face = known ? faces[id - 2] : string.Empty;
	}
}
