// Stand-in for the Unity engine, which these machines lack: physics bodies, input, time, logging,
// UI, audio and scene loading, with only what the game's scripts call.
using System;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1.0f;

		public void AddForce(Vector2 force) { velocity += force * (Time.deltaTime / mass); }
	}

	// Holds its values only: no joint solving.
	public class HingeJoint2D : Component {
		public Rigidbody2D connectedBody;
		public JointAngleLimits2D limits;
		public bool useLimits;
	}

	public struct JointAngleLimits2D {
		public float min;
		public float max;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input {
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		/// <summary>
		/// An axis that was never set reads 0 here, unlike Unity, which throws for an axis missing
		/// from its input settings.
		/// </summary>
		public static float GetAxis(string name) { float value; Host.axes.TryGetValue(name, out value); return value; }
		public static bool GetButton(string name) { return Host.buttons.Contains(name); }
		public static string[] GetJoystickNames() { return Host.joysticks.ToArray(); }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 1/60 s every frame, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1.0f / 60.0f; } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Assert(bool condition) { if(!condition) Console.WriteLine("Assertion failed"); }
	}

	public static class Application {
		public static int targetFrameRate;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object {}

	public class CanvasGroup : Component {
		public float alpha = 1.0f;
	}

	public class AudioSource : Component {
		public float time;
		public bool isPlaying;
	}

	public class SerializeField : Attribute {}

	public class ContextMenu : Attribute {
		public ContextMenu(string itemName) {}
	}

	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName) { Host.nextScene = sceneName; }
	}
}
