/*
 * Shows one ball effect and its matching shadow, chosen by the integer code passed to setFireBall.
 * Codes 2 and 4 show fire; 3 and 14 show heat; 7, 9 and 10 show neutrons. Code 0 clears everything
 * unless fire_control is set, and other codes leave the current look. Each enable method turns on
 * one effect and shadow, hides the other two and the plain shadow. enableFXHit restarts the hit
 * particles independently.
 */
using UnityEngine;

public class BallFX : MonoBehaviour 
{
	public GameObject fx_fire;
	public GameObject fx_heat;
	public GameObject fx_neutrons;
	public GameObject fx_hit;
	public ParticleSystem fx_hit_p1;
	public ParticleSystem fx_hit_p2;

	public GameObject shadow_normal;
	public GameObject shadow_heat;
	public GameObject shadow_fire;
	public GameObject shadow_neutrons;

	/// <summary>
	/// When true, code 0 no longer clears the effects; Start resets it to false.
	/// </summary>
	public bool fire_control;
	// Use this for initialization
	void Start () 
	{
		fire_control = false;
		disableFX();
	}

	public void setFireBall(int fireball)
	{
		switch(fireball)
		{		
		case 0: 
			if(!fire_control)
				disableFX();
			break;
		case 2: 
		case 4: 
			enableFXFire();
			break;
		case 5:
			break;
		case 3:
			enableFXHeat();
			break;
		case 7:
			enableFXNeutrons();
			break;
		case 11:
			break;
		case 6:
			break;
		case 8:
			break;
		case 9:
			enableFXNeutrons();
			break;
		case 10:
			enableFXNeutrons();
			break;
		case 12:
			break;
		case 13:
			break;
		case 14:
			enableFXHeat();
			break;
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		default:
			break;
		}
	}

	private void enableFXFire()
	{
		fx_fire.SetActive(true);
		fx_heat.SetActive(false);
		fx_neutrons.SetActive(false);

		shadow_heat.SetActive(false);
		shadow_fire.SetActive(true);
		shadow_neutrons.SetActive(false);
		shadow_normal.renderer.enabled = false;
	}
	
	private void enableFXHeat()
	{
		fx_fire.SetActive(false);
		fx_heat.SetActive(true);
		fx_neutrons.SetActive(false);
		
		shadow_heat.SetActive(true);
		shadow_fire.SetActive(false);
		shadow_neutrons.SetActive(false);
		shadow_normal.renderer.enabled = false;
	}
	
	private void enableFXNeutrons()
	{		
		fx_fire.SetActive(false);
		fx_heat.SetActive(false);
		fx_neutrons.SetActive(true);
		
		shadow_heat.SetActive(false);
		shadow_fire.SetActive(false);
		shadow_neutrons.SetActive(true);
		shadow_normal.renderer.enabled = false;
	}

	/// <summary>
	/// Stop before Play restarts each system from its beginning even while it is playing.
	/// </summary>
	public void enableFXHit()
	{
		fx_hit.SetActive(true);
		fx_hit_p1.Stop();
		fx_hit_p1.Play();
		fx_hit_p2.Stop();
		fx_hit_p2.Play();
	}

	private void disableFX()
	{
		// A visible normal shadow and no hit effect mean nothing is showing, so there is nothing to
		// clear.
		if(shadow_normal.renderer.enabled && !fx_hit.activeSelf)
			return;

		// fx_hit is hidden only here, so the hit effect stays active until code 0 or Start clears
		// the effects.
		fx_fire.SetActive(false);
		fx_heat.SetActive(false);
		fx_neutrons.SetActive(false);
		fx_hit.SetActive(false);
		
		shadow_heat.SetActive(false);
		shadow_fire.SetActive(false);
		shadow_neutrons.SetActive(false);
		shadow_normal.renderer.enabled = true;
	}
}
