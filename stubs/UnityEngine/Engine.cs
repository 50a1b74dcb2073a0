// Stand-in for the Unity player (not Unity itself): the frame loop that calls Start, Update and
// OnGUI, scene loading through the builders the start program hands in, and the typed input
// commands (wait, click, touch, swipe, screen) with their printed output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {

		internal class Drawn {
			public string what;
			public Rect rect;

			public Drawn(string what, Rect rect) {
				this.what = what;
				this.rect = rect;
			}
		}

		/// <summary>
		/// The scene builders by scene name: each makes a scene's objects and wiring.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static TextWriter output = Console.Out;

		internal static List<Component> live = new List<Component>();
		internal static List<Drawn> drawn = new List<Drawn>();
		internal static Touch[] touches = new Touch[0];
		internal static Vector2 mouse;
		internal static bool mouseHeld;

		static List<Drawn> lastRepaint = new List<Drawn>();
		static string lastList;
		static string pendingLevel;
		static bool quitting;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Builds the first scene, then runs one command a line until the input ends or the game
		/// quits.
		/// </summary>
		public static void run(string firstScene, TextReader input, TextWriter output) {
			Engine.output = output;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			PlayerPrefs.ints.Clear();
			touches = new Touch[0];
			mouseHeld = false;
			lastList = null;
			quitting = false;
			loadLevel(firstScene);
			build();
			string line;
			while (!quitting && (line = input.ReadLine()) != null) {
				string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (p.Length == 0) {
					continue;
				}
				float[] n = p.Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				if (p[0] == "wait" && n.Length == 1) {
					frames(n[0]);
				} else if (p[0] == "click" && n.Length == 2) {
					mouse = new Vector2(n[0], n[1]);
					mouseHeld = true;
					frame(EventType.MouseDown);
					mouseHeld = false;
					frame(EventType.MouseUp);
				} else if (p[0] == "touch" && n.Length == 3) {
					touches = new Touch[] { finger(n[0], n[1], 0, 0) };
					frames(Math.Max(n[2], Time.deltaTime));
					touches = new Touch[0];
				} else if (p[0] == "swipe" && n.Length == 4) {
					// down, five moves, then lifted
					touches = new Touch[] { finger(n[0], n[1], 0, 0) };
					frame(null);
					for (int i = 1; i <= 5; i++) {
						touches = new Touch[] { finger(n[0] + n[2] * i / 5, n[1] + n[3] * i / 5, n[2] / 5, n[3] / 5) };
						frame(null);
					}
					touches = new Touch[0];
				} else if (p[0] == "screen") {
					output.WriteLine("screen:");
					foreach (Drawn d in lastRepaint) {
						output.WriteLine("  " + d.what + " " + d.rect);
					}
				} else {
					output.WriteLine("unknown command: " + line);
				}
			}
		}

		/// <summary>
		/// Makes an object that stays out of the scene, as a prefab asset does: it never runs, and
		/// Instantiate copies it into the scene.
		/// </summary>
		public static GameObject prefab(string name) {
			return new GameObject(name) { inScene = false };
		}

		// a finger at (x, y) in top-left pixels; Touch holds Unity's bottom-left coordinates
		static Touch finger(float x, float y, float dx, float dy) {
			return new Touch { position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dx, -dy), deltaTime = Time.deltaTime };
		}

		static void frames(float seconds) {
			int count = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < count && !quitting; i++) {
				frame(null);
			}
		}

		static void frame(EventType? mouseEvent) {
			if (quitting) {
				return;
			}
			for (int i = 0; i < live.Count; i++) {
				if (!live[i].started) {
					live[i].started = true;
					call(live[i], "Start");
				}
			}
			foreach (Component c in live.ToArray()) {
				if (c.started && live.Contains(c)) {
					call(c, "Update");
				}
			}
			if (mouseEvent != null) {
				Event.current = new Event { type = mouseEvent.Value };
				onGUI();
			}
			Event.current = new Event { type = EventType.Repaint };
			drawn = new List<Drawn>();
			onGUI();
			lastRepaint = drawn;
			string list = string.Join(" ", drawn.Select(d => d.what));
			if (list != lastList) {
				output.WriteLine("drawn: " + list);
				lastList = list;
			}
			build();
		}

		static void onGUI() {
			foreach (Component c in live.ToArray()) {
				if (c.started && live.Contains(c)) {
					call(c, "OnGUI");
				}
			}
		}

		// a level load takes effect at the end of the frame: the old scene goes, the new is built
		static void build() {
			if (pendingLevel == null || quitting) {
				return;
			}
			live.Clear();
			output.WriteLine("scene " + pendingLevel);
			Action builder = scenes[pendingLevel];
			pendingLevel = null;
			builder();
		}

		internal static void loadLevel(string name) {
			if (!scenes.ContainsKey(name)) {
				throw new ArgumentException("no scene named " + name);
			}
			pendingLevel = name;
		}

		internal static void quit() {
			output.WriteLine("quit");
			quitting = true;
		}

		internal static Type findType(string className) {
			Type t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(x => x.Name == className && x.IsSubclassOf(typeof(Component)));
			if (t == null) {
				throw new ArgumentException("no component class named " + className);
			}
			return t;
		}

		static void call(Component c, string method) {
			string key = c.GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			try {
				m?.Invoke(c, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
