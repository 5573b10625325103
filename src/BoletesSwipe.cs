/*
 * Highlights the marker for the selected ship whenever changed is called. It plays the swipe
 * sound, tweens the child at orbit.currentShip to toScale and every other child back to
 * startingScale over 0.2 seconds.
 */
using UnityEngine;

public class BoletesSwipe : MonoBehaviour 
{
	public EarthOrbit orbit;
	
	private UISprite[] boles;
	private UIWidget widget;
	
	public Vector3 startingScale = Vector3.one;
	public Vector3 toScale = new Vector3(1.4f,1.4f,1f);
	
	private int current;
	private int n = 0;
	
	public AudioClip swipe_sound;

	private bool bInit = false;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void init()
	{
		// One marker per UISprite child, in child order.
		boles = new UISprite[transform.childCount];
		for (int i = 0; i < boles.Length; i++)
			boles[i] = transform.GetChild(i).GetComponent<UISprite>();
		n = boles.Length;
		bInit = true;
	}
	
	public void changed()
	{
		// Markers are gathered on the first change, so children that exist by then are included.
		if (!bInit)
			init();
		AudioSource.PlayClipAtPoint(swipe_sound, transform.position);
		
		current = orbit.currentShip;
		
		TweenScale.Begin(boles[current].gameObject, 0.2f, toScale);
		
		for(int i = 0; i< n;i++)
		{
			if(current!= i)
			{
				TweenScale.Begin(boles[i].gameObject, 0.2f, startingScale);
			}
		}
	}
}
