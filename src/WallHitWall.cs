/*
 * A wall trigger that passes the ball's position and this wall's dir to a shared WallHit effect.
 */
using UnityEngine;

public class WallHitWall : MonoBehaviour {
	public WallHit wallhit;
	public int dir;

	void Start () {	}
	
	void OnTriggerEnter(Collider other){
		// Only an object named exactly "ball" sets off the effect.
		if(other.gameObject.name == "ball"){
			wallhit.runAnimation(other.transform.position.x,other.transform.position.y,other.transform.position.z,dir);
		}
	}
}
