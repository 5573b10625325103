/*
 * Stops this button from starting selected when no joystick is connected.
 */
using UnityEngine;

public class JoystickButton : MonoBehaviour {
	// Use this for initialization
	void Awake () 
	{
		if(Input.GetJoystickNames().Length == 0)
		{
			GetComponent<UIButtonKeys>().startsSelected = false;
		}
	}
}
