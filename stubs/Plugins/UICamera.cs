// Stand-in for the NGUI interface kit: the UI camera, holding the selected (focused) object.
public class UICamera : UnityEngine.MonoBehaviour
{
	public static UnityEngine.GameObject selectedObject;
}
