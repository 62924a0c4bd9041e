// Stand-in for the Unity engine, which these machines lack: objects, components and the scene
// graph, with only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original) { return Instantiate(original, null); }

		public static GameObject Instantiate(GameObject original, Transform parent) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.tag = original.tag;
			clone.transform.SetParent(parent);
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.localRotation = original.transform.localRotation;
			foreach(Component c in original.components) {
				if(c is Transform) continue;
				// Copies are shallow and the original's children are not copied, unlike Unity,
				// which clones the whole hierarchy and points references to its own parts at the
				// copies.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach(Component c in clone.components.ToArray()) clone.wake(c);
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Host.destroying.Add(obj); }

		/// <summary>
		/// Takes a GameObject only: passing a component throws InvalidCastException here, while
		/// Unity keeps that component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		/// <summary>
		/// Inactive objects count here, while Unity's FindObjectOfType skips them by default.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object {
			foreach(GameObject go in Host.objects) {
				T found = go.GetComponent<T>();
				if(found != null) return found;
			}
			return null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool kept;

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool scene) {
			this.name = name;
			activeSelf = true;
			inScene = scene;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if(scene) Host.objects.Add(this);
		}

		// Among live scene objects only.
		public static GameObject Find(string name) {
			return Host.objects.Find(go => go.activeSelf && go.name == name);
		}

		/// <summary>
		/// Flips the flag only, unlike Unity: no OnEnable or OnDisable is sent, and children of an
		/// inactive object still get frame messages.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() {
			foreach(Component c in components) {
				if(c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(!components.Exists(c => required.type.IsInstanceOfType(c))) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			wake(component);
			return component;
		}

		// Awake runs at once, or after the scene's builder while a scene loads; prefabs never wake.
		internal void wake(Component c) {
			MonoBehaviour behaviour = c as MonoBehaviour;
			if(behaviour == null || !inScene) return;
			if(Host.loading) Host.waking.Add(behaviour);
			else behaviour.Send("Awake");
		}

		internal void kill() {
			foreach(Transform child in transform.children.ToArray()) child.gameObject.kill();
			transform.SetParent(null);
			foreach(Component c in components) c.destroyed = true;
			destroyed = true;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	// Translation only: position is the parent's position plus localPosition.
	public class Transform : Component {
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) {
			Vector3 world = position;
			if(parent != null) parent.children.Remove(this);
			parent = newParent;
			if(parent != null) parent.children.Add(this);
			position = world;
		}

		public void SetSiblingIndex(int index) {
			parent.children.Remove(this);
			parent.children.Insert(Math.Min(index, parent.children.Count), this);
		}
	}

	public class MonoBehaviour : Component {
		// Runs the routine up to its first yield now, the rest from the frame loop.
		public void StartCoroutine(IEnumerator routine) {
			Host.Routine r = new Host.Routine { owner = this, routine = routine };
			Host.routines.Add(r);
			r.Step();
		}

		// The engine's messages are private methods, found by name on the class or a base class.
		internal void Send(string message, params object[] args) {
			for(Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null) {
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
	}
}
