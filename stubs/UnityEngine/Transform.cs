// Stand-in for the Unity engine: position, rotation, scale and the parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentValue != null)
				parentValue.children.Remove(this);
			else
				Runtime.objects.Remove(gameObject);
			parentValue = value;
			if (value != null)
				value.children.Add(this);
			else
				Runtime.objects.Add(gameObject);
		}

		internal Transform[] Children() { return children.ToArray(); }

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index outside 0..childCount-1 throws ArgumentOutOfRangeException from the list here,
		/// while Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a descendant by a path of names such as "a/b/c", inactive ones too.</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentValue == null ? Vector3.one : parentValue.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentValue == null)
					return localPosition;
				Vector3 s = parentValue.lossyScale;
				return parentValue.position + parentValue.rotation * new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
			}
			set
			{
				if (parentValue == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = parentValue.lossyScale;
				Vector3 l = parentValue.rotation.Inverse() * (value - parentValue.position);
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : parentValue.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(x, y, z);
			else
				rotation = Quaternion.Euler(x, y, z) * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
	}
}
