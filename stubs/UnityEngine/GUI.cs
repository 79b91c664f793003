// Stand-in for the Unity engine: immediate-mode GUI. Nothing is painted; each label, button and texture drawn
// is kept (in screen coordinates) for the host, and a button is pressed when the host's click lands in it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleToFit = 2 }

	public class RectOffset
	{
		public int left, top;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public RectOffset padding = new RectOffset();

		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	// A skin file lists one style a line: its name, then the texture of its background, if any.
	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle { name = "label" };
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string name)
		{
			GUIStyle style;
			if (styles.TryGetValue(name, out style)) return style;
			Debug.LogError("Unable to find style '" + name + "' in skin '" + this.name + "'");
			return new GUIStyle { name = name };
		}

		internal static GUISkin Parse(string name, string text)
		{
			GUISkin skin = new GUISkin { name = name };
			skin.styles["label"] = skin.label;
			foreach (string line in text.Split('\n'))
			{
				string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
				GUIStyle style = new GUIStyle { name = parts[0] };
				if (parts.Length > 1) style.normal.background = (Texture2D)Resources.Load(parts[1], typeof(Texture2D));
				skin.styles[style.name] = style;
			}
			return skin;
		}
	}

	public class GUIDraw
	{
		public string kind, text, style, texture;
		public Rect rect;
		public bool enabled;
		public override string ToString()
		{
			return kind + " '" + text.Replace("\n", "\\n") + "'" + (style != "" ? " style=" + style : "") + (texture != "" ? " texture=" + texture : "")
				+ " " + rect + (enabled ? "" : " disabled");
		}
	}

	public static class GUI
	{
		static GUISkin builtin;
		static GUISkin current;
		public static Color color = Color.white;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static List<GUIDraw> draws = new List<GUIDraw>();
		// The host's pending click, in GUI coordinates; taken by the first enabled button under it.
		public static Vector2? click;

		public static GUISkin skin
		{
			get { return current ?? (builtin = builtin ?? GUISkin.Parse("builtin", "")); }
			set { current = value; }
		}

		// What each OnGUI starts from.
		public static void Reset()
		{
			current = null;
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
		}

		static Rect ToScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		static Rect Record(string kind, Rect r, string text, GUIStyle style, Texture texture)
		{
			if (texture == null && style != null) texture = style.normal.background;
			Rect screen = ToScreen(r);
			draws.Add(new GUIDraw { kind = kind, rect = screen, text = text ?? "", style = style == null ? "" : style.name, texture = texture == null ? "" : texture.name, enabled = enabled });
			return screen;
		}

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screen = Record("button", position, text, style, null);
			// The button fires as soon as it is drawn under the click, and the click is used up,
			// so only the first enabled button drawn there fires, whereas Unity's fires when the
			// mouse is released over the button it was pressed on.
			if (!enabled || click == null || !screen.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		/// <summary>
		/// scaleMode is ignored, so ScaleToFit records the full rect, whereas Unity shrinks the
		/// image to keep its aspect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("texture", position, "", null, image); }
	}
}
