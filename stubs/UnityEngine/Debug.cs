// Stand-in for the Unity engine: log and debug lines go to the console.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }

		public static void DrawLine(Vector3 start, Vector3 end) { System.Console.WriteLine("[Debug] line " + start + " " + end); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
			System.Console.WriteLine("[Debug] ray " + start + " " + dir + " " + color);
		}
	}
}
