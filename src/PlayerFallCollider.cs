/*
 * Grows a sphere collider while the game is unpaused, keeps it on an optional target and destroys
 * its object after timeout seconds.
 */
using UnityEngine;

public class PlayerFallCollider : MonoBehaviour {

    public float timeout=2.0f;
    public float radius_inc_speed;
    public float radius_init=5.0f;

    public bool active = true;

    public int current_team;

	public	Transform follow;

    SphereCollider sph_collider;

	// Use this for initialization
	void Start () {
        sph_collider = (SphereCollider)collider;
        sph_collider.radius = radius_init;
	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalData.pauseState)
			return;

        sph_collider.radius += radius_inc_speed * Time.deltaTime;
		
		if (follow != null)	transform.position = follow.position;


        // The check precedes the decrement, so destruction comes on the frame after timeout
        // reaches 0; paused frames do not count down.
        if (timeout <= 0.0f) Destroy(this.gameObject);
        timeout -= Time.deltaTime;
	}
}
