/*
 * Queues substitution notices and slides a panel up showing the incoming and outgoing players'
 * short names and faces. AddSubstitution is static and only enqueues. Update dequeues one entry
 * when no injury or goal panel is visible and the game is unpaused, then runs the same rise,
 * three-second hold and fall as the other info panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfoSubsWindow : MonoBehaviour 
{
	
	public class SubstitutionInfo
	{
		public string nameIn;
		public string nameOut;
		public string faceIn;
		public string faceOut;
		
		public SubstitutionInfo( string ni, string no, string fi, string fo)
		{
			nameIn = ni;
			nameOut = no;
			faceIn = fi;
			faceOut = fo;
		}
	}
	
	
	public UISprite window;
	public UILabel inLabel;
	public UILabel outLabel;
	public UISprite inFace;
	public UISprite outFace;
	
	private static bool bAnimate = false;
	private static bool bItsGoingDown = false;
	private static bool bItsGoingUp = false;
	private float timeToGoDown;
	
	/// <summary>
	/// Being static, queued entries persist across instances until some instance's Start clears
	/// them.
	/// </summary>
	private static Queue<SubstitutionInfo> queue = new Queue<SubstitutionInfo>();
	
	// Use this for initialization
	void Start () 
	{
		bAnimate = false;
		queue.Clear();
	}
	
	public static bool isVisible()
	{
		return bAnimate;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(queue.Count > 0 && !bAnimate && !InfoInjuryWindow.isVisible() && !InfoGolWindow.isVisible() && !GlobalData.pauseState)
		{
			SubstitutionInfo info = queue.Dequeue();
			inLabel.text = info.nameIn;
			outLabel.text = info.nameOut;
			inFace.spriteName = info.faceIn;
			outFace.spriteName = info.faceOut;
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
				// Falling ends once the anchor goes below -0.5, and it snaps back to exactly -0.5
				// so the next entry starts from the same hidden position.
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
	
	public static void AddSubstitution(Player _playerIn, Player _playerOut)
	{
		string desc = string.Empty;
		string card = string.Empty;
		string infaceIn = string.Empty;
		string infaceOut = string.Empty;
		
		string name1 = _playerIn.ShortenName();
		string name2 = _playerOut.ShortenName();
		// desc and card serve as shared scratch for both calls and are discarded; only the two
		// face sprite names are kept, incoming player first.
		GlobalData.getGUIPowerUp(_playerIn.id, ref desc, ref card, ref infaceIn);
		GlobalData.getGUIPowerUp(_playerOut.id, ref desc, ref card, ref infaceOut);
			
		SubstitutionInfo info = new SubstitutionInfo(name1, name2, infaceIn, infaceOut);
		queue.Enqueue(info);
	}
}
