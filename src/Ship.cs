/*
 * Plays a ship's destruction: a sound at its position, hidden mesh and line renderer, explosion
 * particles and a camera shake.
 */
using UnityEngine;

public class Ship : MonoBehaviour {

	Renderer shipRenderer;
	Transform fill2;

	public	AudioClip		explosion_sound;

    cameraShake camShake;

    void Awake()
	{
		Transform fill = transform.GetChild(0);
		fill2 = fill.GetChild (0);
		shipRenderer = fill2.renderer;
        camShake=Camera.main.gameObject.GetComponent<cameraShake>();
    }

	public	void Explode()
	{
		AudioSource.PlayClipAtPoint(explosion_sound,transform.position);
		shipRenderer.enabled = false;
		gameObject.GetComponent<LineRenderer>().enabled=false;
		// Children whose names contain exp play, and every other child's particles are cleared and
		// stopped, so each child of fill2 needs a ParticleSystem.
		for (int i=0;i<fill2.childCount;i++) {// explosion particles (play only them)
			Transform child=fill2.GetChild(i);
			if(child.name.Contains("exp"))
			{
				child.gameObject.GetComponent<ParticleSystem>().Play();
			}
			else
			{//deactivate others
				ParticleSystem ps=child.gameObject.GetComponent<ParticleSystem>();
				ps.Clear();
				ps.Stop();
			}
		}
		camShake.Shake ();
	}
}
