/*
 * Moves a ball over the XZ plane inside the ellipse drawn by Circle c, which is centred at the
 * origin with semi-axes xradius and yradius. While mouse button 0 is held, the ball steers toward
 * the ground point under the cursor. Each frame it advances, then intersects the line through the
 * old and new positions with the ellipse. If a crossing lies within the step, calculateBounce
 * reflects the direction about the wall normal, puts the ball just inside and scales speed by
 * _wallFriction.
 */
using UnityEngine;

public class Ball : MonoBehaviour 
{
	
	public float _speed;
	private Vector3 _vSpeed;
	public float _wallFriction = 1;
	public float _mouseForce = 20;
	public Camera cam;
	public Circle c;

	private Vector3 _position;

	bool mouseButtonDown;
	
	// Use this for initialization
	void Start () 
	{
		// The first direction is the object's facing; _speed keeps its Inspector value until a
		// click sets it to _mouseForce.
		_vSpeed = transform.forward;

		mouseButtonDown = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_position = transform.position;

		// The position before the move, kept so the old-to-new segment can be tested against the
		// ellipse.
		Vector3 _oldPos = transform.position;
		if(Input.GetMouseButtonDown(0))
			mouseButtonDown = true;
		if(Input.GetMouseButtonUp(0))
			mouseButtonDown = false;

		if (mouseButtonDown)
		{
			Ray _ray = cam.ScreenPointToRay(Input.mousePosition);

			RaycastHit _rayHit;
			if (Physics.Raycast(_ray, out _rayHit))
			{	
				Debug.DrawLine(_ray.origin, _rayHit.point);

				Vector3 _hitToPosition = _rayHit.point;
				_hitToPosition.y = 0;

				_speed = _mouseForce;

				// Only the direction is kept; _speed sets the magnitude, so every click gives the
				// same speed.
				_vSpeed = (_hitToPosition - _position);
				_vSpeed = _vSpeed.normalized;
			}
		}

		//Apply speed
		_position += _vSpeed * _speed * Time.deltaTime;
		
		Vector3 dir = (_position - transform.position).normalized;
		
		float m = 0;
		float n = 0;
		
		bool vertical = false;
		// The line of motion is written as z = m·x + n; a move with no x change is treated as the
		// vertical line x = const, because the slope would divide by zero.
		if (_position.z == _oldPos.z)
		{
			m = 0;
			n = _position.z;
		}
		else if(_position.x == _oldPos.x)
		{
			vertical = true;
		}
		else
		{
			// Example: from (0,0) to (2,1), m = 0.5 and n = 1 − 0.5·2 = 0.
			m = (_position.z - _oldPos.z) / (_position.x - _oldPos.x);
			n = _position.z - m * _position.x;
		}
		
		float a = c.xradius;
		float b = c.yradius;
		
		Vector3 p1 = Vector3.zero;
		Vector3 p2 = Vector3.zero;
		
		// p1 and p2 are where the line meets x²/a² + z²/b² = 1; with no crossing the square roots
		// give NaN, which fails the range checks, so there is no bounce.
		if(vertical)
		{
			p1.x = _position.x;
			float z = Mathf.Sqrt(b * b * (1 - p1.x * p1.x/(a * a)));
			p1.z = z;
			
			p2.x = _position.x;
			p2.z = -z;
		}
		else if(n == 0)
		{
			float y  = a * b / Mathf.Sqrt(a * a * m * m + b * b); 
			float x  = a * b * m / Mathf.Sqrt(a * a * m * m + b * b); 
			p1.x = y;
			p1.z = x;
			
			p2.x = -y;
			p2.z = -x;
		}
		else
		{
			p1.x = (-a * a * m * n + a * b * Mathf.Sqrt(a * a * m * m + b * b - n * n))/(a * a * m * m + b * b);
			p1.z = (b * b * n + a * b * m * Mathf.Sqrt(a * a * m * m + b * b - n * n))/(a * a * m * m + b * b);
			
			p2.x = (-a * a * m * n - a * b * Mathf.Sqrt(a * a * m * m + b * b - n * n))/(a * a * m * m + b * b);
			p2.z = (b * b * n - a * b * m * Mathf.Sqrt(a * a * m * m + b * b - n * n))/(a * a * m * m + b * b);
		}
		
		// A crossing counts only inside the box spanned by this frame's step, meaning the wall was
		// reached this frame.
		if (numberInRange(p1.x, _oldPos.x, _position.x) && numberInRange(p1.z, _oldPos.z, _position.z))
		{
			calculateBounce (dir, p1.x, p1.z);
		}
		
		if (numberInRange(p2.x, _oldPos.x, _position.x) && numberInRange(p2.z, _oldPos.z, _position.z))
		{
			calculateBounce (dir, p2.x, p2.z);
		}

		// Written after the bounce checks so the position set by calculateBounce is the one
		// applied.
		transform.position = _position;
	}

	private void calculateBounce(Vector3 dir, float x1, float y1)
	{
		float a = c.xradius;
		float b = c.yradius;
		
		// Slope of the ellipse tangent at (x1, y1) is -b²x/(a²y); at y1 of zero the tangent is
		// vertical and the normal is set below.
		float m = (-b * b * x1) / (a * a * y1);
		float n = (a * a * b * b) / a * y1;
		
		Vector3 p1 = new Vector3(0f, 0f, n);
		Vector3 p2 = new Vector3(1f, 0f, m * 1f + n);
		
		Vector3 d = p2 - p1;
		// (-d.z, d.x) turns the tangent 90°; the flip for y1 > 0 makes the normal point inward on
		// both halves, as (-x1,0,0) does at y1 of zero.
		Vector3 normal = new Vector3(-d.z, 0f, d.x);
		if(y1 == 0f)
			normal = new Vector3(-x1, 0f, 0f);
		
		if(y1 > 0)
		{
			normal.x = -normal.x;
			normal.z = -normal.z;
		}
		
		
		normal = normal.normalized;
		Vector3 reflectDir = Vector3.Reflect(dir, normal);
		
		_position.x = x1;
		_position.z = y1;
		// The 0.01 inward offset starts the next step inside the wall.
		_position += normal.normalized * 0.01f;
		
		_vSpeed = reflectDir;
		
		// Example: _wallFriction 0.8 turns speed 20 into 16 at each bounce.
		_speed = _speed * _wallFriction;
		_speed = Mathf.Clamp(_speed, 0, 50000);

		Debug.DrawRay (new Vector3(x1, 0, y1), dir, Color.white, 2);
		Debug.DrawRay (new Vector3(x1, 0, y1), reflectDir, Color.green, 2);
		Debug.DrawRay (new Vector3(x1, 0, y1), normal, Color.red, 2);
	}
	
	/// <summary>
	/// An inclusive test that works with the bounds in either order; numberInRange(3, 5, 1) is
	/// true.
	/// </summary>
	private bool numberInRange(float number, float a1, float a2)
	{
		if(a1 < a2)
		{
			return (number >= a1 && number <= a2);
		}
		else
		{
			return (number >= a2 && number <= a1);
		}
	}

}
