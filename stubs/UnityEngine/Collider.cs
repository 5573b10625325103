// Stand-in for the Unity engine: a collision shape; the scripts use them as triggers.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;

		/// <summary>Distance along the ray to the shape, or a negative value when it misses.</summary>
		internal abstract float Intersect(Ray ray);
		internal Vector3 Center { get { return transform.position; } }
		/// <summary>Half size of the axis-aligned box around the shape.</summary>
		internal abstract Vector3 Extents { get; }
	}
}
