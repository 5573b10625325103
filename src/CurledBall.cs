using UnityEngine;

public class CurledBall : MonoBehaviour 
{
	float current_radius;
	Vector3 position;
	public Transform ball_child;
	public float radius;
	public float speed;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The child circles the parent in its local x-y plane with this radius.
		position.y = Mathf.Sin(Time.time * speed) * radius;
		position.x = Mathf.Cos(Time.time * speed) * radius;
		position.z = 0;
		ball_child.localRotation = Quaternion.identity;
		ball_child.localPosition = position;
	}
}
