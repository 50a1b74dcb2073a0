// Stand-in for Unity's plain value types and small services (not Unity itself): only the members
// the scripts call.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		// a negative width or height mirrors the rect; it still covers the same pixels
		internal bool contains(float px, float py) {
			return px >= System.Math.Min(x, x + width) && px <= System.Math.Max(x, x + width)
				&& py >= System.Math.Min(y, y + height) && py <= System.Math.Max(y, y + height);
		}

		public override string ToString() {
			return (int)x + " " + (int)y + " " + (int)width + " " + (int)height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return System.Math.Abs(f);
		}

		public static float Sqrt(float f) {
			return (float)System.Math.Sqrt(f);
		}
	}

	public static class Random {
		internal static System.Random generator = new System.Random();

		// both ends included, as in Unity
		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Time {
		/// <summary>
		/// Always one thirtieth of a second here; Unity gives the time the last frame actually
		/// took.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in a static dictionary for this process only, while Unity stores prefs on disk
		/// across sessions.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			return ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Application {
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string name) {
			Engine.loadLevel(name);
		}

		public static void Quit() {
			Engine.quit();
		}
	}

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public int fingerId;
		public float deltaTime;
	}

	public static class Input {
		public static Touch[] touches { get { return Engine.touches; } }
		public static int touchCount { get { return Engine.touches.Length; } }

		public static bool GetMouseButton(int button) {
			return button == 0 && Engine.mouseHeld;
		}
	}
}
