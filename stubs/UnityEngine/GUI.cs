// Stand-in for Unity's immediate-mode GUI (not Unity itself): drawing is recorded as text in the
// Repaint pass, and buttons answer the mouse event pass.
using System;

namespace UnityEngine {

	public enum EventType { MouseDown, MouseUp, Repaint };

	public class Event {
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		internal bool used;
	}

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	[Serializable]
	public class GUIStyle {
		public int fontSize;

		public static GUIStyle none { get { return new GUIStyle(); } }

		// a plain metric: each character half the font size wide, each line 1.2 font sizes high
		public Vector2 CalcSize(GUIContent content) {
			int size = fontSize > 0 ? fontSize : 14;
			string[] lines = content.text.Split('\n');
			int longest = 0;
			foreach (string l in lines) {
				longest = Math.Max(longest, l.Length);
			}
			return new Vector2(longest * size * 0.5f, lines.Length * size * 1.2f);
		}
	}

	public static class GUI {
		public static Color color = new Color(1, 1, 1, 1);
		public static Color contentColor = new Color(1, 1, 1, 1);
		public static Color backgroundColor = new Color(1, 1, 1, 1);

		public static void Label(Rect position, string text, GUIStyle style) {
			if (Event.current.type == EventType.Repaint && !string.IsNullOrEmpty(text)) {
				Engine.drawn.Add(new Engine.Drawn("\"" + text.Replace('\n', ' ') + "\"", position));
			}
		}

		/// <summary>
		/// True on the mouse release inside the rect; the first button that answers takes the click.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Label(position, text, style);
			Event e = Event.current;
			if (e.type == EventType.MouseUp && !e.used && position.contains(Engine.mouse.x, Engine.mouse.y)) {
				e.used = true;
				return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image) {
			if (image == null) {
				throw new ArgumentNullException(nameof(image), "GUI.DrawTexture: the texture is missing");
			}
			if (Event.current.type == EventType.Repaint) {
				Engine.drawn.Add(new Engine.Drawn("[" + image.name + "]", position));
			}
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) {
			DrawTexture(position, image);
		}
	}
}
