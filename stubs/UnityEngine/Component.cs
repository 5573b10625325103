// Stand-in for the Unity engine: a part of a GameObject, with the Unity 4 shortcut properties.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		internal Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = null;
			c.destroyed = false;
			c.OnCloned();
			return c;
		}

		/// <summary>Lets a copied component take fresh copies of state it must not share.</summary>
		internal virtual void OnCloned() { }
	}
}
