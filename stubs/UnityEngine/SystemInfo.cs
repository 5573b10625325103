// Stand-in for the Unity engine: device description, set by the host.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in device";
		public static string deviceName = "stand-in";
	}
}
