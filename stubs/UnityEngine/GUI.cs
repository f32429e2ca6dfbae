// Stand-in for the Unity engine, which these machines lack: immediate-mode GUI calls are recorded
// for the host to show, and the host's clicks and slides are answered in the next frame. Not
// Unity's code.
using System.Globalization;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object { }

	/// <summary>One thing that OnGUI drew in the last frame.</summary>
	public class GUIRecord
	{
		public string kind, text, value;
		public Rect rect;
		public Color color;
		public override string ToString() { return kind + " \"" + text + "\" " + rect + " " + value + " " + color; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;

		static void Record(string kind, string text, Rect rect, string value, Color color)
		{
			Engine.gui.Add(new GUIRecord { kind = kind, text = text, rect = rect, value = value, color = color });
		}
		/// <summary>
		/// A click names a control by the start of its text; the first control drawn with a
		/// matching text takes the click and clears it. Unity instead answers by mouse position.
		/// </summary>
		static bool Clicked(string text)
		{
			if (Engine.click == null || text == null || !text.StartsWith(Engine.click)) return false;
			Engine.click = null;
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", text, position, "", style.normal.textColor);
			return Clicked(text);
		}
		public static bool Button(Rect position, string text) { return Button(position, text, new GUIStyle()); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position, "", style.normal.textColor); }
		public static void Label(Rect position, string text) { Label(position, text, new GUIStyle()); }
		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", image == null ? "null" : image.name, position, "", color);
		}
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			if (Clicked(text)) value = !value;
			Record("Toggle", text, position, value.ToString(), style.normal.textColor);
			return value;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (Engine.slide.HasValue) value = Mathf.Clamp(Engine.slide.Value, leftValue, rightValue);
			Engine.slide = null;
			Record("Slider", "", position, value.ToString(CultureInfo.InvariantCulture), color);
			return value;
		}
	}
}
