using UnityEngine;

/// <summary>
/// Match scene state on the "Globals" object: who is controlled, whether a replay is playing, the
/// kick-off and the substitution stats.
/// </summary>
public class Globals : MonoBehaviour
{
	public static int player_controlled_id;

	public bool replayState;

	/// <summary>
	/// Marks the powers of both teams, sends their stats to the match logic and blows the whistle.
	/// </summary>
	public void StartMatch()
	{
		GlobalData.team1.updatePowerUps();
		GlobalData.team2.updatePowerUps();
		GameObject.Find("AudioController").GetComponent<AudioController>().playAnimation(AudioController.WHISTLE, 0);
	}

	/// <summary>
	/// The incoming player counts the match as played.
	/// </summary>
	public void SetSubstitutionStats(Player player)
	{
		player.games_played++;
	}
}
