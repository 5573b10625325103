/*
 * Starts a looping base clip on the attached legacy Animation and, every frame, moves the ball
 * object to the pose of ballRoot so it follows the animated transform.
 */
using UnityEngine;

public class AnimationControllerSimple : MonoBehaviour 
{
	public Transform ballRoot;
	public GameObject ball;

	// Use this for initialization
	void Start () 
	{
		animation.wrapMode = WrapMode.Once;

		// If the selectionScreen01 clip exists it is used; otherwise the idle clip is used, and
		// idle must then exist.
		if (animation["selectionScreen01"] != null)
		{
			animation["selectionScreen01"].wrapMode = WrapMode.Loop;
			animation["selectionScreen01"].layer = -1;
			animation.CrossFade("selectionScreen01");
		}
		else
		{
			animation["idle"].wrapMode = WrapMode.Loop;
			animation["idle"].layer = -1;
			animation.CrossFade("idle");
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (ball != null)
		{
			ball.transform.position = ballRoot.position;

			ball.transform.rotation = ballRoot.rotation;
		}
	}
}
