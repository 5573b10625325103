using UnityEngine;

public class collision : MonoBehaviour {
	public int team; // team to which this collider belongs
	
	private void OnTriggerEnter (Collider collision) {
		if(collision.name != "ball")
			return;
		// a collision is said to happen only if the ball made the collision
		GlobalData.keeperCollision = true;
		// Team 0 flags team1; any other value flags team2.
		if(team == 0)
			GlobalData.team1.keeperCollision = true;
		else
			GlobalData.team2.keeperCollision = true;
	}
}
