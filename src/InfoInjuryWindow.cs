/*
 * Queues injury notices and animates a panel with each injured player's short name and face, using
 * the same rise, three-second hold and fall as the goal panel. AddInjury is static, so any code
 * holding a Player can enqueue a notice without finding the window, and Update shows one notice at
 * a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfoInjuryWindow : MonoBehaviour 
{
	
	public class InjuryInfo
	{
		public string name;
		public string face;
		
		public InjuryInfo( string n, string f)
		{
			name = n;
			face = f;
		}
	}
	
	
	public UISprite window;
	public UILabel nameLabel;
	public UISprite faceSprite;
	
	private static bool bAnimate = false;
	private static bool bItsGoingDown = false;
	private static bool bItsGoingUp = false;
	private float timeToGoDown;
	
	private static Queue<InjuryInfo> queue = new Queue<InjuryInfo>();
	
	// Use this for initialization
	void Start () 
	{
		bAnimate = false;
		queue.Clear();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Waits while the substitution or goal panel is showing or the game is paused, so the
		// panels never start together.
		if(queue.Count > 0 && !bAnimate && !InfoSubsWindow.isVisible() && !InfoGolWindow.isVisible() && !GlobalData.pauseState)
		{
			InjuryInfo info = queue.Dequeue();
			nameLabel.text = info.name;
			faceSprite.spriteName = info.face;
			bItsGoingUp = true;
			bItsGoingDown = false;
			bAnimate = true;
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
	
	public static bool isVisible()
	{
		return bAnimate;	
	}
		
	public static void AddInjury(Player p)
	{
		string desc = string.Empty;
		string card = string.Empty;
		string face = string.Empty;
				
		string _name = p.ShortenName();
		// Only the face sprite name is kept; desc and card only satisfy the ref parameters and are
		// then discarded.
		GlobalData.getGUIPowerUp(p.id, ref desc, ref card, ref face);
			
		InjuryInfo info = new InjuryInfo(_name, face);
		queue.Enqueue(info);
	}
}
