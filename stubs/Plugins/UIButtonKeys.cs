// Stand-in for the NGUI interface kit: key and joystick navigation of a button.
public class UIButtonKeys : UnityEngine.MonoBehaviour
{
	public bool startsSelected;
}
