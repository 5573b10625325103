// Stand-in for the Unity engine: base of scene objects; copies and destroys them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Only the bool conversion notices destruction, so == null stays false for a destroyed
		/// object here, while Unity's overloaded == reports it as null.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// This stub destroys at once, while Unity delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.Children())
					Destroy(child.gameObject);
				go.SendMessage("OnDestroy", null);
				foreach (Component c in go.components)
					c.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				Runtime.objects.Remove(go);
			}
			else if (obj is Component && ((Component)obj).gameObject != null)
				((Component)obj).gameObject.components.Remove((Component)obj);
			obj.destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Copies a GameObject (or a component's GameObject) with its children and its components'
		/// fields; references inside the copied hierarchy point at the copies. The copy is active.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (Object o in map.Values)
				if (o is Component)
					Remap((Component)o, map);
			copy.name = source.name + "(Clone)";
			copy.AwakeTree();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			// The copied root is always active here, while Unity's clone keeps the original's
			// active state.
			go.activeSelfValue = parent == null || source.activeSelf;
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component clone = c is Transform ? go.transform : c.Clone();
				if (clone is Transform)
				{
					Transform t = (Transform)clone, s = (Transform)c;
					t.localPosition = s.localPosition;
					t.localRotation = s.localRotation;
					t.localScale = s.localScale;
				}
				else
					go.Attach(clone);
				map[c] = clone;
			}
			if (parent != null)
				go.transform.SetParentRaw(parent);
			else
				Runtime.objects.Add(go);
			foreach (Transform child in source.transform.Children())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object v = f.GetValue(c) as Object;
					Object copy;
					if (v != null && map.TryGetValue(v, out copy))
						f.SetValue(c, copy);
				}
		}

		public override string ToString() { return name; }
	}
}
