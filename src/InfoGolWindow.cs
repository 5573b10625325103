/*
 * Queues goal announcements and slides a panel up from below to show each one. AddGoal is static
 * and builds an entry from the latest goal in GlobalData, so scoring code needs no reference to
 * the window. Update shows one entry at a time, and only while the substitution and injury panels
 * are hidden and the game is not paused, so the three panels take turns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfoGolWindow : MonoBehaviour 
{
	
	public class GolInfo
	{
		public string name;
		public string face;
		public string puntuacio;	// 1-1
		
		public GolInfo( string n, string f, string p)
		{
			name = n;
			face = f;
			puntuacio = p;
		}
	}
	
	
	public UISprite window;
	public UILabel nameLabel;
	public UISprite faceSprite;
	public UILabel puntuacio;
	
	private static bool bAnimate = false;
	private static bool bItsGoingDown = false;
	private static bool bItsGoingUp = false;
	private float timeToGoDown;
	
	private static Queue<GolInfo> queue = new Queue<GolInfo>();
	
	// Use this for initialization
	void Start () 
	{
		bAnimate = false;
		queue.Clear();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(queue.Count > 0 && !bAnimate && !InfoSubsWindow.isVisible() && !GlobalData.pauseState && !InfoInjuryWindow.isVisible())
		{
			GolInfo info = queue.Dequeue();
			nameLabel.text = info.name;
			faceSprite.spriteName = info.face;
			puntuacio.text = info.puntuacio;
			bItsGoingUp = true;
			bItsGoingDown = false;
			bAnimate = true;
			// Starting at -0.5 and rising 1.0 per second, the panel takes 0.5 s to reach 0, holds
			// for 3 s, then takes 0.5 s to drop back.
			window.bottomAnchor.relative = -0.5f;
		}
		
		if(bAnimate)
		{
			if(bItsGoingUp)
			{
				window.bottomAnchor.relative += 1.0f * Time.deltaTime;
				if(window.bottomAnchor.relative >= 0.0f)
				{
					window.bottomAnchor.relative = 0.0f;
					timeToGoDown = 3.0f;
					bItsGoingUp = false;
					bItsGoingDown = false;
				}
			}
			else if(bItsGoingDown)
			{
				window.bottomAnchor.relative -= 1.0f * Time.deltaTime;
				if(window.bottomAnchor.relative < -0.5f)
				{
					window.bottomAnchor.relative = -0.5f;
					bItsGoingUp = false;
					bItsGoingDown = false;
					bAnimate = false;
				}
			}
			else 
			{
				if(timeToGoDown <= 0.0f)
				{
					bItsGoingDown = true;
					timeToGoDown = -1.0f;
				}
				else
					timeToGoDown -= Time.deltaTime;
			}
			
			window.UpdateAnchors();
		}
	}
	
	/// <summary>
	/// True from dequeue until the panel has slid fully down; the other info windows read it to
	/// wait their turn.
	/// </summary>
	public static bool isVisible()
	{
		return bAnimate;	
	}
	
	public static void AddGoal()
	{
		if(GlobalData.stats_goals_teams.Length == 0)
			return;
		if(GlobalData.stats_goals_player.Length == 0)
			return;
		
		int team = GlobalData.stats_goals_teams[GlobalData.stats_goals_teams.Length-1];	// 0 o 1
		int player = GlobalData.stats_goals_player[GlobalData.stats_goals_player.Length-1];
		Player _player = null;
		// A negative player index means a player of the other team, e.g. team 0 with -3 becomes
		// team 1, index 3.
		if(player < 0)
		{
			team = 1 - team;	// 0 -> 1 / 1 -> 0
			player = -player;
		}
		
		if(team == 0)
		{
			if(player < GlobalData.team1.players.Length && player >= 0 && GlobalData.team1.players.Length > 0)
				_player = GlobalData.team1.players[player];
		}
		else
		{
			if(player < GlobalData.team2.players.Length && player >= 0 && GlobalData.team2.players.Length > 0)
				_player = GlobalData.team2.players[player];
		}
		
		if(_player == null)
			return;
				
		string desc = string.Empty;
		string card = string.Empty;
		string face = string.Empty;
		
		string _name = _player.ShortenName();
		GlobalData.getGUIPowerUp(_player.id, ref desc, ref card, ref face);
			
		// The label is the short name plus the last stored goal time divided by 60 and marked with
		// ', and the score reads team1-team2, e.g. 2-1.
		GolInfo info = new GolInfo(_name + " (" + (GlobalData.stats_goals_minutes[GlobalData.stats_goals_minutes.Length-1]/60).ToString() + "')", face, GlobalData.team1.goals + "-" + GlobalData.team2.goals);
		queue.Enqueue(info);
	}
}
