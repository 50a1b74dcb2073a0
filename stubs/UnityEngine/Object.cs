// Stand-in for Unity's object model (not Unity itself): objects, components, game objects,
// Instantiate and Destroy, as the scripts call them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		/// <summary>
		/// Copies a game object as Unity copies a prefab: every component is copied, references among
		/// them point at the copies, and the copies start like any new object.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name);
			Dictionary<object, object> map = new Dictionary<object, object>();
			map[source] = copy;
			foreach (Component oc in source.components) {
				Component nc = (Component)oc.MemberwiseClone();
				nc.started = false;
				map[oc] = nc;
			}
			foreach (Component oc in source.components) {
				Component nc = (Component)map[oc];
				for (Type t = nc.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(nc);
						if (v != null && !f.FieldType.IsValueType && map.TryGetValue(v, out object nv)) {
							f.SetValue(nc, nv);
						}
					}
				}
				copy.add(nc);
			}
			return (Object)map[original];
		}

		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				foreach (Component c in go.components) {
					Engine.live.Remove(c);
				}
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				Engine.live.Remove(c);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool started;
	}

	public class MonoBehaviour : Component {
		public static void print(object message) {
			Engine.output.WriteLine(message);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool inScene = true;

		public GameObject() : this("GameObject") {
		}

		public GameObject(string name) {
			this.name = name;
		}

		/// <summary>
		/// Adds a component by its class name, as the scripts do.
		/// </summary>
		public Component AddComponent(string className) {
			return add((Component)Activator.CreateInstance(Engine.findType(className)));
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)add(new T());
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		internal Component add(Component c) {
			c.gameObject = this;
			c.name = name;
			// Serialized fields of plain serializable classes are never null in Unity.
			foreach (FieldInfo f in c.GetType().GetFields()) {
				if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType != typeof(string)) {
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
			components.Add(c);
			if (inScene) {
				Engine.live.Add(c);
			}
			return c;
		}
	}
}
