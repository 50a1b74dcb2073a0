// Stand-in for Unity's assets (not Unity itself): textures, text assets and Resources.Load over
// the Resources folder that src/Game.csproj copies beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		// a blank texture of the given size
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object {
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources {
		static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// A .png gives a Texture2D sized from its header, .txt and .bytes a TextAsset; a missing
		/// file gives null.
		/// </summary>
		public static Object Load(string path) {
			if (loaded.TryGetValue(path, out Object o)) {
				return o;
			}
			string file = Path.Combine(folder, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png")) {
				byte[] b = File.ReadAllBytes(file + ".png");
				o = new Texture2D(bigEndian(b, 16), bigEndian(b, 20)) { name = name };
			} else if (File.Exists(file + ".txt")) {
				o = new TextAsset { name = name, bytes = File.ReadAllBytes(file + ".txt") };
			} else if (File.Exists(file + ".bytes")) {
				o = new TextAsset { name = name, bytes = File.ReadAllBytes(file + ".bytes") };
			}
			loaded[path] = o;
			return o;
		}

		static int bigEndian(byte[] b, int at) {
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}
	}
}
