// Stand-in for the Unity engine: immediate-mode GUI. Nothing is shown; what the current frame drew
// is kept in drawn for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public class Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
			public GUIStyle style;
			public Texture texture;
		}

		public static int depth;
		public static readonly List<Drawn> drawn = new List<Drawn>();

		internal static void Reset() { drawn.Clear(); }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { kind = "Label", rect = position, text = text, style = style });
		}

		/// <summary>True when the left button went down inside the rectangle this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			drawn.Add(new Drawn { kind = "Button", rect = position, text = text });
			return Input.GetMouseButtonDown(0)
				&& position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(new Drawn { kind = "Texture", rect = position, texture = image });
		}
	}
}
