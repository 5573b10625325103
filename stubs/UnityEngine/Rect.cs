// Stand-in for the Unity engine: screen rectangle (GUI space, y down).
namespace UnityEngine
{
	/// <summary>
	/// A screen rectangle given by its corner and size; Contains counts the left and top edges as
	/// inside but not the right and bottom ones.
	/// </summary>
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }

		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }

		public override string ToString() { return string.Format("(x:{0:F1}, y:{1:F1}, width:{2:F1}, height:{3:F1})", x, y, width, height); }
	}
}
