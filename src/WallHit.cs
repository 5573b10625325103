/*
 * Plays three particle systems at the point where the ball hits a wall, turned to match the wall,
 * and stops them five seconds later. Start sets time_start ten seconds in the past, so the timeout
 * in Update is already expired before any hit.
 */
using UnityEngine;

public class WallHit : MonoBehaviour {
	public ParticleSystem particle1;
	public ParticleSystem particle2;
	public ParticleSystem particle3;
	public float time_start;

	void Start () {
		particle1.Stop();
		particle2.Stop();
		particle3.Stop();
		time_start = Time.time - 10.0f;
	}
	
	void Update () {
		// Only particle1 is checked, but all three are stopped together. A new hit restarts the
		// five-second window.
		if(particle1.isPlaying && Time.time - time_start > 5.0){
			particle1.Stop();
			particle2.Stop();
			particle3.Stop();
		}
	}
	
	public void runAnimation(float x,float y,float z,int dir){
		// dir 1 gives a 180 degree roll. Any other value adds a 90 degree turn about y.
		if(dir == 1){
			transform.position  = new Vector3(x,y,z);
			transform.rotation = Quaternion.Euler (0, 0, 180);
		}else{
			transform.position  = new Vector3(x,y,z);
			transform.rotation = Quaternion.Euler (0, 90, 180);
		}
		particle1.Play();
		particle2.Play();
		particle3.Play();
		time_start = Time.time;
	}
}
