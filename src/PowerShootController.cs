/*
 * Runs a timing bar whose thumb sweeps back and forth. The caller polls CustomUpdate each frame
 * until it returns true, then reads getValue. A press only counts after right-half touches and the
 * O button have been released, so a held press cannot trigger it.
 */
using UnityEngine;

public class PowerShootController : MonoBehaviour {
    UISprite bgSprite;
    float myWidth;
	UISprite thumb;
	Vector3 thumbPos=Vector3.zero;

	float speed=300;

	bool canInteract;
	bool clicked;

	// Use this for initialization
	void Start () {
        thumbPos = Vector3.zero;
		bgSprite=gameObject.GetComponent<UISprite>();
		thumb=transform.FindChild("thumb").gameObject.GetComponent<UISprite>();
		// The sweep covers 90% of the sprite width around the centre, so a width of 200 gives ±90.
		myWidth=bgSprite.width*0.9f;
		gameObject.SetActive(false);
	}
	public	void	Reset()
	{
		clicked=false;
		thumbPos=Vector3.zero;
		canInteract=false;
	}

	bool isTouchingHalf()
	{
		bool	res=false;
		for(int i=0;i<Input.touchCount;i++)
		{
			if(Input.touches[i].position.x>Screen.width/2)
			{
				res=true;
			}
		}
		return(res);
	}

	public	bool	CustomUpdate()
	{
		waitForUnpress();

		if(canInteract)
		{
			if((isTouchingHalf() 
			    || (CustomInputManager.joysticks_available && CustomInputManager.GetButton("O", 0))))
			{
				clicked=true;
				return(true);
			}
		}

		// no puede pulsarse durante esta iteración
		if(!clicked)
		{
            // Dividing by timeScale keeps the sweep at real-time speed during slow motion.
            thumbPos.x += speed * Time.deltaTime / Time.timeScale;

            if (thumbPos.x > (myWidth / 2.0f))
            {
                thumbPos.x = (myWidth / 2.0f);
                speed *= -1;
            }
            else if (thumbPos.x < -(myWidth / 2.0f))
            {
                thumbPos.x = -(myWidth / 2.0f);
                speed *= -1;
            }
			thumb.transform.localPosition=thumbPos;
			thumb.ResetAnchorCalculed();
		}


		return(false);
	}

	void	waitForUnpress()
	{
		if(!isTouchingHalf()) 
		{
			if(!CustomInputManager.GetButton("O", 0) || !CustomInputManager.joysticks_available)
			{
				canInteract=true;
			}
		}
	}

//return value from -1 to 1
	public	float	getValue()
	{
		// A thumb at 45 with half-width 90 returns 0.5.
		return(thumbPos.x/(myWidth/2.0f));
	}
}
