/*
 * Test GUI for an Animator. The left buttons jump straight to a state with Play. The right buttons
 * set a trigger and leave the change to the controller's transitions.
 */
using UnityEngine;

public class AnimTest : MonoBehaviour {


	private Rect rRunInstant;
	private Rect rIdleInstant;
	private Rect rRunTransition;
	private Rect rIdleTransition;
	private Animator anim;


	// Use this for initialization
	void Start () 
	{
		// The four rectangles form a 2×2 grid of 200×60 buttons in the top-left corner. Instant
		// actions sit in the left column and transitions in the right.
		rRunInstant = new Rect(0f,0f,200f,60f);
		rIdleInstant = new Rect(0f,60f,200f,60f);
		rRunTransition = new Rect(200f,0f,200f,60f);
		rIdleTransition = new Rect(200f,60f,200f,60f);

		anim = gameObject.GetComponent<Animator>();
	}
	
	void OnGUI() 
	{
		if(GUI.Button(rRunInstant,"RUN INSTANT"))
		{
			anim.Play("run");
		}

		if(GUI.Button(rIdleInstant,"IDLE INSTANT"))
		{
			anim.Play("idle");
		}

		if(GUI.Button(rRunTransition,"RUN TRANS"))
		{
			anim.SetTrigger("run");
		}

		if(GUI.Button(rIdleTransition,"IDLE TRANS"))
		{
			anim.SetTrigger("idle");
		}


	}
}
