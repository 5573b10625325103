// Stand-in for the Unity engine: a sphere shape at the object's position, scaled with it.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal override Vector3 Extents { get { float r = WorldRadius; return new Vector3(r, r, r); } }

		internal override float Intersect(Ray ray)
		{
			Vector3 oc = ray.origin - Center;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - c;
			if (disc < 0)
				return -1;
			float t = -b - Mathf.Sqrt(disc);
			return t >= 0 ? t : -b + Mathf.Sqrt(disc);
		}
	}
}
