// Stand-in for the Unity engine: input state that the host sets frame by frame. Down and Up are
// true in the frame a button or key changes.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static string[] joystickNames = new string[0];

		static readonly bool[] mouse = new bool[3], mouseBefore = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
			joystickNames = new string[0];
			System.Array.Clear(mouse);
			System.Array.Clear(mouseBefore);
			keys.Clear();
			keysBefore.Clear();
			buttons.Clear();
			axes.Clear();
		}

		internal static void EndFrame()
		{
			System.Array.Copy(mouse, mouseBefore, 3);
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
		}

		public static void SetMouseButton(int button, bool down) { mouse[button] = down; }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouse[button] && !mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !mouse[button] && mouseBefore[button]; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }

		public static void SetButton(string name, bool down) { buttons[name] = down; }
		/// <summary>
		/// A button that was never set reads false here, while Unity throws ArgumentException for a
		/// button not set up in its Input Manager.
		/// </summary>
		public static bool GetButton(string name) { bool v; return buttons.TryGetValue(name, out v) && v; }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws ArgumentException for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

		public static string[] GetJoystickNames() { return joystickNames; }
	}
}
