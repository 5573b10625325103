// Stand-in for the Unity engine: a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				bool wake = value && !enabledValue;
				enabledValue = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (wake && mb != null && mb.awoken && gameObject.activeInHierarchy)
					Runtime.Call(mb, "OnEnable", null);
			}
		}
	}
}
