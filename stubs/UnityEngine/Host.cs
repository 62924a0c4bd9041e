// Stand-in for the Unity engine: the host's side (scenes, the frame loop, input and contacts),
// which the example and the tests drive in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		public static string scene;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly List<string> joysticks = new List<string>();

		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
		internal static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string nextScene;
		internal static bool loading;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float wait;

			public void Step() {
				if(!routine.MoveNext()) routines.Remove(this);
				else wait = routine.Current is WaitForSeconds ? ((WaitForSeconds)routine.Current).seconds : 0.0f;
			}
		}

		// A GameObject outside the scene: it gets no messages and Find does not see it.
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		// A key held down counts as pressed on its first frame.
		public static void Hold(KeyCode key) {
			if(keys.Add(key)) keysDown.Add(key);
		}

		// Each side gets OnCollisionEnter2D with the other.
		public static void Contact(GameObject a, GameObject b) {
			collide(a, b);
			collide(b, a);
		}

		static void collide(GameObject target, GameObject other) {
			Collision2D col = new Collision2D();
			col.gameObject = other;
			foreach(MonoBehaviour m in behaviours(target)) m.Send("OnCollisionEnter2D", col);
		}

		static List<MonoBehaviour> behaviours(GameObject go) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(Component c in go.components) {
				if(c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		public static void Frame() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach(GameObject go in objects) {
				if(go.activeSelf) all.AddRange(behaviours(go));
			}
			foreach(MonoBehaviour m in all) {
				if(m != null && started.Add(m)) m.Send("Start");
			}
			foreach(MonoBehaviour m in all) {
				if(m != null) m.Send("Update");
			}
			foreach(Routine r in routines.ToArray()) {
				if(r.owner == null) routines.Remove(r);
				else if((r.wait -= Time.deltaTime) <= 0.0f) r.Step();
			}
			foreach(MonoBehaviour m in all) {
				if(m != null) m.Send("OnGUI");
			}
			foreach(GameObject go in objects) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if(body != null && go.activeSelf) go.transform.position += (Vector3)body.velocity * Time.deltaTime;
			}
			keysDown.Clear();
			flush();
			if(nextScene != null) load();
		}

		static void flush() {
			foreach(Object obj in destroying.ToArray()) {
				if(obj is GameObject) ((GameObject)obj).kill();
				else if(!obj.destroyed) {
					((Component)obj).gameObject.components.Remove((Component)obj);
					obj.destroyed = true;
				}
			}
			destroying.Clear();
		}

		// Every object not kept by DontDestroyOnLoad goes; the new ones wake after the builder.
		static void load() {
			foreach(GameObject go in objects.ToArray()) {
				if(go.transform.parent == null && !go.kept) go.kill();
			}
			scene = nextScene;
			nextScene = null;
			loading = true;
			scenes[scene]();
			loading = false;
			MonoBehaviour[] toWake = waking.ToArray();
			waking.Clear();
			foreach(MonoBehaviour m in toWake) m.Send("Awake");
			flush();
		}
	}
}
