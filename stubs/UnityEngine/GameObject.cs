// Stand-in for the Unity engine: scene object holding components and a place in the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			Attach(new Transform());
			if (register)
				Runtime.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue)
				return;
			// Deactivating calls no OnDisable here, while Unity calls OnDisable on the enabled
			// scripts of an object that goes inactive.
			activeSelfValue = value;
			if (value && activeInHierarchy)
				AwakeTree();
		}

		/// <summary>Awake (once) and OnEnable for the behaviours of this active subtree.</summary>
		internal void AwakeTree()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				WakeUp(c);
			foreach (Transform child in transform.Children())
				child.gameObject.AwakeTree();
		}

		static void WakeUp(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Runtime.Call(mb, "Awake", null);
			}
			if (mb.enabled)
				Runtime.Call(mb, "OnEnable", null);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy)
				WakeUp(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return c as T;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add(c as T);
			foreach (Transform child in transform.Children())
				child.gameObject.Collect(found);
		}

		/// <summary>The first active object with this name.</summary>
		public static GameObject Find(string name)
		{
			// This stub matches the bare name only, while Unity's Find treats a name containing
			// '/' as a hierarchy path.
			foreach (GameObject go in Runtime.AllObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// This stub sends even to an inactive object, while Unity sends no messages to inactive
		/// objects.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Runtime.Call(c, methodName, value);
		}
	}
}
