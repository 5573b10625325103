/*
 * Forwards OnPress messages to the down or up callback set by init, which replaces any earlier
 * pair; a callback that is null is skipped.
 */
using UnityEngine;

public class GameButton : MonoBehaviour 
{
	event System.Action buttonUp;
	event System.Action buttonDown;

	public void init(System.Action _OnButtonUp, System.Action _onButtonDown)
	{
		buttonUp = _OnButtonUp;
		buttonDown = _onButtonDown;
	}

	void OnPress(bool isDown) 
	{
		if (isDown)
		{
			if(buttonDown != null)
				buttonDown();
		}
		else
		{
			if(buttonUp != null)
				buttonUp();
		}
	}


}
