/*
 * Orbits the camera around target at a fixed distance, using yaw x and pitch y in degrees.
 * Dragging with mouse button 0 changes the angles in proportion to the drag's share of the screen
 * width. On release, the last drag speed keeps turning the camera and decays. rotateTo sets a yaw
 * and pitch toward a ship and turns on auto-rotation, which any press cancels. Each LateUpdate
 * then wraps the yaw, clamps the pitch and places the camera.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour 
{
	public Transform target;
	public float distance = 10.0f;
	
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	private Vector2 lastPoint = Vector2.zero;
	
	private float x = 0.0f;
	private float y = 0.0f;
	
	private float last_x = 0.0f;
	private float last_speed_x = 0.0f;
	private float last_y = 0.0f;
	private float last_speed_y = 0.0f;

	private float wantedX;
	private float wantedY;

	private bool autoRotatingIncrease = false;
	private bool autoRotating= false;
	
	
	// Use this for initialization
	void Start () 
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	void LateUpdate () 
	{
		
		if (target) 
		{
			if(Input.GetMouseButtonDown(0))
			{
				lastPoint = Input.mousePosition;
				last_x = Input.mousePosition.x;
				last_y = Input.mousePosition.y;
				autoRotating = false;
			}
				
			if(Input.GetMouseButton(0))
			{
				autoRotating = false;
				// Dividing by Screen.width makes a full-width drag add xSpeed degrees of yaw, 250
				// by default, at any resolution.
				x += (Input.mousePosition.x - lastPoint.x) / Screen.width * xSpeed;
				y -= (Input.mousePosition.y - lastPoint.y) / Screen.width * ySpeed;
				
				// The pixel velocities are saved on each dragged frame for the coast after
				// release.
				last_speed_y = (Input.mousePosition.y - last_y) / Time.deltaTime; 
				last_y = Input.mousePosition.y;
				last_speed_x = (Input.mousePosition.x - last_x) / Time.deltaTime; 
				last_x = Input.mousePosition.x;
				
				lastPoint = Input.mousePosition;
			}
			else
			{
				
				if(last_speed_x != 0)
				{
					float flying_x = last_speed_x * Time.deltaTime / Screen.width * xSpeed;
					x += flying_x;
					// Each frame removes about 2·deltaTime of the speed, leaving about 97% per
					// frame at 60 fps; the coast ends once a frame's turn falls below 0.0001
					// degrees.
					last_speed_x -= last_speed_x * 1.9999f * Time.deltaTime;
					
					if(Mathf.Abs(flying_x) <= 0.0001f)
					{
						last_speed_x = 0;
					}
				}
				if(last_speed_y != 0)
				{
					float flying_y = last_speed_y * Time.deltaTime / Screen.width;
					y -= flying_y;
					last_speed_y -= last_speed_y * 1.9999f * Time.deltaTime;
					
					if(Mathf.Abs(flying_y) <= 0.0001f)
					{
						last_speed_y = 0;
					}
				}
			}

			// After rotateTo, yaw turns at 50 degrees per second the short way to the ship and stops
			// there; any touch stops it.
			if(autoRotating)
			{
				x += (autoRotatingIncrease? 50f:-50f) * Time.deltaTime;
				// Example: with x at 39.9 and wantedX at 40 turning upward, the next step passes
				// 40, the short-way sign flips and x snaps to 40.
				if(Mathf.DeltaAngle(x, wantedX) > 0f != autoRotatingIncrease)
					x = wantedX;
				// Pitch eases toward wantedY by a fraction each frame rather than turning at a
				// fixed rate.
				y = Mathf.Lerp(y, wantedY, Time.deltaTime);
			}

			// x stays within (-360, 360) so it cannot grow without bound.
			x = x % 360.0f;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);

			Vector3 position = Vector3.zero;
			position.z = -distance;
			

			// Rotating (0,0,-distance) places the camera behind the target along its view
			// direction, so it faces the target.
			Vector3 posRot = rotation * position + target.position;
			
			transform.rotation = rotation;			
			transform.position = posRot;
		}
	}

	public void rotateTo(SpaceShipData s)
	{

		Vector3 v1 = s.obj.transform.position;
		v1.y = 0;
		Vector3 v2 = s.obj.transform.position;
		v2.x = 0;


		// Yaw is the angle from -Z to the ship's XZ projection about the up axis, and pitch is the
		// angle of its YZ projection about the right axis, each as 0 to 360.
		wantedX = SignedAngleBetween(-Vector3.forward, v1, Vector3.up);
		wantedY = SignedAngleBetween(-Vector3.forward, v2, Vector3.right);
		// Below the equator the pitch is negative.
		if(wantedY > 180f) wantedY -= 360f;
		Debug.Log("currentX = " + x + " wantedX = " + wantedX);
		autoRotatingIncrease = Mathf.DeltaAngle(x, wantedX) > 0f;

		autoRotating = true;
	}

	/// <summary>
	/// The sign comes from the side of n the cross product lies on; -90 becomes (−90 + 360) % 360 =
	/// 270.
	/// </summary>
	private static float SignedAngleBetween(Vector3 a, Vector3 b, Vector3 n)
	{
		float angle = Vector3.Angle(a, b);
		float sign = Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a, b)));
		
		float signed_angle = angle * sign;
		
		// angle in [0,360)
		float angle360 = (signed_angle + 360) % 360;
		
		return angle360;
	}
	
	/// <summary>
	/// Folds at most one turn; with the limits -20 to 80, an angle of 100 becomes 80.
	/// </summary>
	private static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;

		return Mathf.Clamp(angle, min, max);
	}
}
