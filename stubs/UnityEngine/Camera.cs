// Stand-in for the Unity engine: a perspective camera looking along its transform's forward, with
// a vertical field of view and the screen's aspect; screen points have y up from the bottom.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.AllObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
						return c;
				}
				return null;
			}
		}

		float TanHalf { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Camera-space direction (z = 1) through a screen point.</summary>
		Vector3 Direction(Vector3 screen)
		{
			return new Vector3((screen.x / Screen.width * 2 - 1) * TanHalf * Aspect, (screen.y / Screen.height * 2 - 1) * TanHalf, 1);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * Direction(position));
		}

		/// <summary>The world point at distance z in front of the camera under a screen point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Direction(position) * position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.rotation.Inverse() * (position - transform.position);
			float sx = local.x / (local.z * TanHalf * Aspect), sy = local.y / (local.z * TanHalf);
			return new Vector3((sx + 1) / 2 * Screen.width, (sy + 1) / 2 * Screen.height, local.z);
		}
	}
}
