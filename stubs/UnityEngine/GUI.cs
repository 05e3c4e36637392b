// Stands in for the Unity engine: immediate-mode GUI. Each frame's controls are kept for the host
// to list, and the host may click one button by its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter }

	public enum FontStyle { Normal, Bold }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public FontStyle fontStyle;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			alignment = other.alignment;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
		}
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public struct Control
		{
			public string kind, text;
			public bool enabled;
		}

		static string clickText;
		static int clickIndex, seen;

		public static bool enabled = true;
		public static GUISkin skin = new GUISkin();

		/// <summary>The controls drawn in the last frame.</summary>
		public static List<Control> Drawn { get; private set; } = new List<Control>();

		/// <summary>After a frame: true when the asked-for button was clicked, false when it was drawn disabled, null when not drawn.</summary>
		public static bool? ClickResult { get; private set; }

		/// <summary>For the host: click the index-th (from 1) button labelled text in the next frame.</summary>
		public static void Click(string text, int index)
		{
			clickText = text;
			clickIndex = index;
			ClickResult = null;
		}

		internal static void BeginFrame()
		{
			Drawn = new List<Control>();
			enabled = true;
			seen = 0;
		}

		internal static void Reset()
		{
			clickText = null;
			ClickResult = null;
			Drawn = new List<Control>();
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Drawn.Add(new Control { kind = "button", text = text, enabled = enabled });
			if (clickText != text || ++seen != clickIndex)
				return false;
			clickText = null;
			ClickResult = enabled;
			return enabled;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Drawn.Add(new Control { kind = "label", text = text, enabled = enabled });
		}
	}
}
