// Stand-in for the NGUI interface kit: scrolls its content by moving it; the content reaches
// from 0 to scrollHeight.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public float scrollHeight;

	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }

	/// <summary>Moves the content back inside its bounds; true when it had to move.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Vector3 p = transform.localPosition;
		float y = Mathf.Clamp(p.y, 0f, scrollHeight);
		transform.localPosition = new Vector3(p.x, y, p.z);
		return y != p.y;
	}
}
