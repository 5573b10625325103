using UnityEngine;

/// <summary>
/// Joystick buttons and axes, named in the input settings as name_joystick, e.g. "O_0".
/// </summary>
public static class CustomInputManager
{
	public static bool joysticks_available
	{
		get { return Input.GetJoystickNames().Length > 0; }
	}

	public static bool GetButton(string name, int joystick)
	{
		return Input.GetButton(name + "_" + joystick);
	}

	public static float GetAxis(string name, int joystick)
	{
		return Input.GetAxis(name + "_" + joystick);
	}
}
