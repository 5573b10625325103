/*
 * Plays an intro preview and then starts the match. While lineup_UI is visible the timer is held.
 * Once it has been hidden for over a second, a touch, Space, the O or A button, or the passing of
 * timePreview stops the preview and calls globals.StartMatch once. The static is_active flag is
 * then false.
 */
using UnityEngine;

public class CameraPreview : MonoBehaviour 
{
	float timeNow;
	public float timePreview = 1f;

	public Globals globals;
	public GameObject lineup_UI;

	public static bool is_active = true;
	static Transform staticTransform;
	static Animation staticAnimation;

	private Animator animator;
	private int changed;

	// Use this for initialization
	void Start ()
	{
		animator = transform.parent.GetComponent<Animator>();
		is_active = true;
		staticTransform = transform;
		staticAnimation = animation;
		transform.gameObject.SetActive(true);
		animation.Play();
		timeNow = Time.realtimeSinceStartup;
	}


	
	// Update is called once per frame
	void Update () 
	{ 
		if(!is_active)
			return;

		if(lineup_UI.activeSelf)
		{
			timeNow = Time.realtimeSinceStartup;
		}
		else if(Time.realtimeSinceStartup - timeNow > 1f)
			if(Input.touchCount > 0 || (Time.realtimeSinceStartup - timeNow) > timePreview || Input.GetKeyDown(KeyCode.Space) || CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("A", 0))
			{
				is_active = false;
				transform.gameObject.SetActive(false);
				animation.Stop();
				globals.StartMatch();
			}
	}
}
