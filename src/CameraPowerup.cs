/*
 * Shows a temporary camera for a powerup. startCamera circles it at min_height on an ellipse of
 * radii radius_x and radius_z around the object, looking at it. stopCamera switches to watching
 * the CompleteBall object and disables the camera two seconds later. Real time is used, so the
 * time scale does not affect the camera.
 */
using UnityEngine;

public class CameraPowerup : MonoBehaviour {

	public float radius_x = 1200;
	public float radius_z = 1800;
	public float speed = 0.3f;
	float timeNow;
	Vector3 center;
	float offset_angle;
	float time;
	public float min_height = 1100;
	int state;
	float time_start_follow;
	Transform ball_position;

	void Start () 
	{
		center = Vector3.zero;
		camera.enabled = false;
		ball_position = GameObject.Find("CompleteBall").transform;
	}

	public void startCamera(GameObject obj, int half)
	{
		// Calls made while the camera is showing are ignored, so a running sweep is not restarted.
		if (camera.enabled) return;
		state = 0;
		timeNow = Time.realtimeSinceStartup;
		center = obj.transform.position;
		camera.enabled = true;
		offset_angle = obj.transform.rotation.eulerAngles.y;
		Vector2 vecRef;

		if(half == 0)
			vecRef = new Vector2(0,690);
		else
			vecRef = new Vector2(0,-690);

		Vector2 v = new Vector2(obj.transform.position.x, obj.transform.position.z);
		offset_angle = Vector2.Angle(v, vecRef) - 180 - 212;
		offset_angle = offset_angle * Mathf.Deg2Rad;
		time = Time.realtimeSinceStartup;
	}

	public void stopCamera()
	{
		// Only a circling camera can switch to follow mode, so repeated calls do not reset the
		// two-second timer.
		if (!camera.enabled || state!= 0) return;
		time_start_follow = Time.realtimeSinceStartup;
		state = 1;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!camera.enabled) return;

		if(state == 0)
		{
			float current_angle = (Time.realtimeSinceStartup - time) * speed;
			transform.position = new Vector3(Mathf.Cos( current_angle + offset_angle) * radius_x + center.x, min_height, Mathf.Sin( current_angle + offset_angle) * radius_z + center.z);
			transform.LookAt(center);
		}
		else
		{
			transform.LookAt(ball_position.position);
			float diff = Time.realtimeSinceStartup - time_start_follow;
			if(diff > 2)
			{
				camera.enabled = false;
			}
		}
	}
}
