// Stand-in for the NGUI interface kit: base of drawn widgets, with colour, size and a bottom anchor
// relative to the screen height.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint
	{
		public float relative;
	}

	public Color color = Color.white;
	public int width = 100;
	public AnchorPoint bottomAnchor = new AnchorPoint();

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>Places the widget's bottom at its anchor's share of the screen height.</summary>
	public void UpdateAnchors()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, bottomAnchor.relative * Screen.height, p.z);
	}

	/// <summary>Lets a position set by a script stand: the stand-in never recomputes anchors on its own.</summary>
	public void ResetAnchorCalculed() { }
}
