/*
 * Plays game sound effects on request. Collision sounds are scaled by ball speed, power-up clips
 * are chosen by index, and kick, fall and tackle sounds rotate through clip arrays using a counter
 * per array. The static paused flag makes every public play method return without sound, and
 * soundCasiGoal reads the same flag. Callers choose a sound by passing the integer constants
 * declared here.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	
	public const int KICK = 0;
	public const int WHISTLE = 1;
	public const int FALL = 2;
	public const int TACKLE = 3;
	
	public const int COLLISION_BARS = 0;
	public const int COLLISION_HUMAN = 1;
	public const int COLLISION_NET = 2;
	public const int COLLISION_WALL = 3;
	public const int COLLISION_FLOOR = 4;
	
	
	
	/// <summary>
	/// Goal and booing codes are handled only by playAnimation, and their values stay clear of the
	/// animation codes 0 to 3.
	/// </summary>
	public const int LOCAL_GOAL = 6;
	public const int VISITOR_GOAL = 8;
	public const int BUUUH = 7;

	
	//tackle
	private int tackleIteration = 0;
	public AudioClip[] tackle;
	
	//kick
	private int kickIteration = 0;
	public AudioClip[] kick;
	
	//whistle
	public AudioClip whistle;

	
	//fall
	private int fallHumanIteration = 0;
	public AudioClip[] fallHuman;
	
	private int fallAlienIteration = 0;
	public AudioClip[] fallAlien;
	
	
	
	//collision
	public AudioClip collisionBars;
	public AudioClip collisionValla; 
	public AudioSource collisionHumans;
	public AudioClip collisionNet;  
	public AudioSource collisionFloor; 
	
	//Gol win
	public AudioClip local_goal;
	public AudioClip visitor_goal;
	public AudioClip buuh;
	
	
	//casiGol
	public AudioClip casigol1;
	public AudioClip casigol2;
	public AudioClip casigol3; 
	
	//powerups
	public AudioClip[] powerups;  
	
	//pause script
	public static bool paused = false; 
	
	public void playCollision(int collisionSound)
	{
		
		if(paused)
			return;
		
		// Volume is ball speed divided by 1000, capped at 1: a speed of 500 gives 0.5, and 1500
		// gives 1.
		float aux = GlobalData.ballVelocity/1000f;
		if(aux > 1)
			aux = 1;
			
		switch(collisionSound)
		{
			case COLLISION_BARS:
			{
				AudioSource.PlayClipAtPoint(collisionBars, gameObject.transform.position, aux);
				break;
			}
			case COLLISION_HUMAN:
			{
				// Human and floor hits use their own AudioSources and are not restarted while
				// still playing, so rapid repeated hits do not stack.
				if(!collisionHumans.isPlaying)
					collisionHumans.Play();
				break;
			}
			case COLLISION_NET:
			{
				AudioSource.PlayClipAtPoint(collisionNet, gameObject.transform.position, aux);
				break;
			}
			case COLLISION_WALL:
			{
				// Wall hits always play at full volume, whatever the ball speed.
				AudioSource.PlayClipAtPoint(collisionValla, gameObject.transform.position, 1);
				break;
			}
			case COLLISION_FLOOR:
			{
				if(!collisionFloor.isPlaying)
					collisionFloor.Play();
				break;
			}
		}
	}
	
	public void playPowerup(int id_powerup)
	{
		
		if(paused)
			return;
		
		// An index at or past the array length, or an empty slot, plays nothing.
		if(id_powerup < powerups.Length && powerups[id_powerup] != null)
			AudioSource.PlayClipAtPoint(powerups[id_powerup], gameObject.transform.position, 1);
		
		
	}
	
	public void playAnimation(int sound, int team_id)
	{

		if(paused)
			return;
			
		switch(sound)
		{
			
			case KICK:
				{
					// Each call plays the next kick clip and wraps the counter with modulo, so
					// with three clips the order is 0, 1, 2, 0.
					AudioSource.PlayClipAtPoint(kick[kickIteration], gameObject.transform.position);
					kickIteration++;
					kickIteration = kickIteration % kick.Length;
					break;
				}
				
			case WHISTLE:
				{
					AudioSource.PlayClipAtPoint(whistle, gameObject.transform.position);
					break;
				}
			case FALL:
				{
					// Team 0 uses the human fall clips and any other team id uses the alien ones,
					// each with its own rotating counter.
					if(team_id == 0)
					{
						AudioSource.PlayClipAtPoint(fallHuman[fallHumanIteration], gameObject.transform.position);
						fallHumanIteration++;
						fallHumanIteration = fallHumanIteration%fallHuman.Length;
					}
					else
					{
						AudioSource.PlayClipAtPoint(fallAlien[fallAlienIteration], gameObject.transform.position);
						fallAlienIteration++;
						fallAlienIteration = fallAlienIteration%fallAlien.Length;
					}
					break;
				}
			case TACKLE:
				{
					AudioSource.PlayClipAtPoint(tackle[tackleIteration], gameObject.transform.position);
					tackleIteration++;
					tackleIteration = tackleIteration%tackle.Length;
					break;
				}
	
			case LOCAL_GOAL:
				{
					AudioSource.PlayClipAtPoint(local_goal, gameObject.transform.position);
					break;
				}
			case VISITOR_GOAL:
				{
					AudioSource.PlayClipAtPoint(visitor_goal, gameObject.transform.position);
					break;
				}
			case BUUUH:
				{
					AudioSource.PlayClipAtPoint(buuh, gameObject.transform.position);
					break;
				}
				
		}
	}
}
