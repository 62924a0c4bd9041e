// Does the host's part in place of the Unity engine: builds the prefabs and the scenes in code,
// runs frames, feeds keys, sticks, button clicks and contacts typed on standard input, and prints
// what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Built once and reused by later Start calls; as a prefab outside the scene, no scene load
	/// removes it.
	/// </summary>
	static GameObject shishimai;

	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "Title");
		string line;
		// Reads until standard input ends; a bad line, such as frames with no count, prints its
		// error and the loop goes on.
		while((line = Console.ReadLine()) != null) {
			try {
				Command(line);
			}
			catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// Builds the prefabs once, registers the scenes and loads the first.
	public static void Start(string scene) {
		if(shishimai == null) {
			shishimai = Host.Prefab("shishimai");
			ShishimaiController ctrl = shishimai.AddComponent<ShishimaiController>();
			set(ctrl, "headPrehab", prefab("head", "Head", typeof(ShishimaiHeadController)));
			set(ctrl, "tailPrehab", prefab("tail", "Tail", typeof(ShishimaiTailController)));
			set(ctrl, "bonePrehab", prefab("bone", "Bone", typeof(ShishimaiBoneController)));
			// The child prefab holds the creature prefab in turn.
			GameObject child = prefab("child", "ShishimaiChild", typeof(ShishimaiChildController));
			set(child.GetComponent<ShishimaiChildController>(), "shishimaiPrehab", shishimai);
			set(ctrl, "childPrehab", child);
		}
		// Host runs a builder while loading, so Awake for everything it creates waits until all
		// fields set here are in place.
		Host.scenes["Title"] = () => new GameObject("TitleManager").AddComponent<TitleManager>();
		Host.scenes["KeyConfig"] = () => new GameObject("KeyConfigManager").AddComponent<KeyConfigManager>();
		Host.scenes["Main"] = buildMain;
		Host.scenes["WakenTest"] = () => {
			common();
			set(new GameObject("WakenTestManager").AddComponent<WakenTestManager>(), "shishimaiPrefab", shishimai);
		};
		SceneManager.LoadScene(scene);
		// Loading happens at the end of this frame, so the new scene's Start and Update first run
		// on the next frame.
		Host.Frame();
	}

	/// <summary>
	/// A prefab's controller never gets Awake; each copy that Instantiate makes does.
	/// </summary>
	static GameObject prefab(string name, string tag, Type controller) {
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent(controller);
		return go;
	}

	// Serialized fields are protected: set them as the engine's loader does.
	static void set(object target, string field, object value) {
		// A misspelled field name gives null from GetField, and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// The Canvas, GameVariables and GameManager that the game's scenes share.
	static GameObject common() {
		GameObject canvas = new GameObject("Canvas");
		new GameObject("GameVariables").AddComponent<GameVariables>();
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.canvas = canvas;
		manager.shishimaiPrefab = shishimai;
		return canvas;
	}

	static void buildMain() {
		GameObject canvas = common();
		new GameObject("GameController").AddComponent<GameController>();
		ItemController items = new GameObject("ItemController").AddComponent<ItemController>();
		// Panel 1 to Panel 4, which show and Find label Panel_1 to Panel_4.
		items.itemPanel = new GameObject[4];
		for(int i = 0; i < 4; ++ i) {
			items.itemPanel[i] = new GameObject("Panel " + (i + 1));
			items.itemPanel[i].transform.SetParent(canvas.transform);
			items.itemPanel[i].AddComponent<Image>();
		}
		set(items, "panelImage", Array.ConvertAll(Enum.GetNames(typeof(ItemController.ItemType)), n => new Sprite { name = n }));
		MainManager main = new GameObject("MainManager").AddComponent<MainManager>();
		set(main, "shishimaiPrefab", shishimai);
		set(main, "team1Pos", new GameObject("Team1Pos") { transform = { position = new Vector3(-200.0f, 0.0f, 0.0f) } });
		set(main, "team2Pos", new GameObject("Team2Pos") { transform = { position = new Vector3(200.0f, 0.0f, 0.0f) } });
		foreach(ItemController.ItemType type in new[] { ItemController.ItemType.Zouri, ItemController.ItemType.Shooter }) {
			Item item = new GameObject(type.ToString()).AddComponent<Item>();
			item.transform.SetParent(canvas.transform);
			item.itemType = type;
			item.controller = items;
		}
	}

	public static void Command(string line) {
		// Runs of spaces count as one, so a blank line does nothing; a missing argument throws an
		// index error.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) return;
		switch(w[0]) {
		// hold presses a key for one frame only if it was not already held; release lifts it, so a
		// later hold presses again.
		case "hold": Host.Hold(key(w[1])); break;
		case "release": Host.keys.Remove(key(w[1])); break;
		// At 1/60 s a frame, frames 60 is one second of game time; zero or less runs no frame.
		case "frames": for(int i = int.Parse(w[1]); i > 0; -- i) Host.Frame(); break;
		case "axis": Host.axes[w[1]] = float.Parse(w[2], CultureInfo.InvariantCulture); break;
		case "button": if(w[2] == "on") Host.buttons.Add(w[1]); else Host.buttons.Remove(w[1]); break;
		case "joystick": Host.joysticks.Add(w[1]); break;
		case "click": click(w[1]); break;
		case "hit": Host.Contact(Find(w[1]), Find(w[2])); break;
		case "show": show(); break;
		default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static KeyCode key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }

	// A screen button's onClick: the public handler on the live component that has it.
	static void click(string handler) {
		// Objects are tried in creation order, checking only the first MonoBehaviour on each; the
		// first public parameterless method of that name runs and ends the search.
		foreach(GameObject go in Host.objects.ToArray()) {
			MonoBehaviour m = go.GetComponent<MonoBehaviour>();
			MethodInfo method = m == null ? null : m.GetType().GetMethod(handler, Type.EmptyTypes);
			if(method != null) {
				method.Invoke(m, null);
				return;
			}
		}
		Console.WriteLine("no button: " + handler);
	}

	// Live objects in hierarchy order, named as show prints them: spaces become '_', repeats are numbered.
	static List<KeyValuePair<string, GameObject>> labels() {
		List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
		// The second object named child(Clone) becomes child(Clone)#2 and the third #3; the first
		// keeps the bare name.
		Dictionary<string, int> seen = new Dictionary<string, int>();
		Action<Transform> walk = null;
		walk = t => {
			string label = t.gameObject.name.Replace(' ', '_');
			int n;
			seen.TryGetValue(label, out n);
			seen[label] = ++ n;
			list.Add(new KeyValuePair<string, GameObject>(n > 1 ? label + "#" + n : label, t.gameObject));
			for(int i = 0; i < t.childCount; ++ i) walk(t.GetChild(i));
		};
		// Roots come in creation order, each followed depth-first by its children; inactive
		// objects are listed, prefabs never.
		foreach(GameObject go in Host.objects) {
			if(go.transform.parent == null) walk(go.transform);
		}
		return list;
	}

	public static GameObject Find(string label) {
		foreach(KeyValuePair<string, GameObject> entry in labels()) {
			if(entry.Key == label) return entry.Value;
		}
		throw new ArgumentException("no object " + label);
	}

	static void show() {
		Console.WriteLine("scene " + Host.scene);
		foreach(KeyValuePair<string, GameObject> entry in labels()) {
			GameObject go = entry.Value;
			string line = entry.Key + " [" + go.tag + "] pos " + go.transform.position + " scale " + go.transform.localScale;
			Rigidbody2D body = go.GetComponent<Rigidbody2D>();
			Image image = go.GetComponent<Image>();
			if(body != null) line += " vel " + body.velocity;
			if(image != null) line += " sprite " + (image.sprite == null ? "none" : image.sprite.name);
			// Only the object's own flag is read, so a child of an inactive parent prints as
			// active.
			if(!go.activeSelf) line += " (inactive)";
			Console.WriteLine(line);
		}
	}
}
