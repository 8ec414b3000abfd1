// Stands in for the Unity engine: the host's side (scenes, prefabs, frames, physics), input, GUI, screen, time and application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// What the host program uses to register scenes and prefabs and to run frames.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		// The GUI calls of the last frame, as text.
		public static readonly List<string> gui = new List<string> ();
		public static bool quit;
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject> (), destroyed = new HashSet<GameObject> ();
		internal static string level, click;
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>
		/// Starts afresh with the scene registered under that name; objects built before, such as
		/// prefabs, are not live.
		/// </summary>
		public static void Open (string scene) {
			kept.Clear ();
			Input.held.Clear ();
			quit = false;
			load (scene);
		}

		/// <summary>
		/// Runs one frame with these keys held, clicking the first button drawn with the text clicked.
		/// </summary>
		public static void Frame (IEnumerable<string> keys, string clicked = null) {
			Input.last = Input.held;
			Input.held = new HashSet<string> (keys);
			gui.Clear ();
			GUI.color = Color.white;
			click = clicked;
			foreach (MonoBehaviour behaviour in behaviours ()) {
				if (started.Add (behaviour)) {
					call (behaviour, "Start", null);
				}
			}
			physics ();
			foreach (MonoBehaviour behaviour in behaviours ()) {
				call (behaviour, "Update", null);
			}
			foreach (MonoBehaviour behaviour in behaviours ()) {
				call (behaviour, "OnGUI", null);
			}
			objects.RemoveAll (destroyed.Contains);
			destroyed.Clear ();
			if (level != null) {
				load (level);
			}
		}

		/// <summary>
		/// Calls a script's method by name; what it throws is printed and the frame goes on.
		/// </summary>
		internal static void call (MonoBehaviour behaviour, string methodName, object value) {
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		private static void load (string scene) {
			objects.RemoveAll (o => !kept.Contains (o));
			level = null;
			scenes[scene] ();
		}

		private static List<MonoBehaviour> behaviours () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>
		/// Moves each body that is not kinematic by its forces, unless that would overlap a solid
		/// collider, then sends the trigger messages of the overlaps that hold a trigger.
		/// </summary>
		private static void physics () {
			List<Collider2D> colliders = objects.Select (o => o.GetComponent<Collider2D> ()).Where (c => c != null && c.enabled).ToList ();
			foreach (Rigidbody2D body in objects.Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b != null)) {
				Vector2 move = body.force * Time.deltaTime;
				body.force = Vector2.zero;
				Collider2D own = body.collider2D;
				Vector3 to = body.transform.position;
				to.x += move.x;
				to.y += move.y;
				bool blocked = colliders.Contains (own) && !own.isTrigger && colliders.Any (c => c != own && !c.isTrigger && overlap (c, to, own));
				if (!body.isKinematic && !blocked) {
					body.transform.position = to;
				}
			}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && overlap (colliders[i], colliders[j].transform.position, colliders[j])) {
						now.Add ((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now) {
				if (!touching.Contains ((a, b))) {
					both (a, b, "OnTriggerEnter2D");
				}
				both (a, b, "OnTriggerStay2D");
			}
			foreach ((Collider2D a, Collider2D b) in touching) {
				if (!now.Contains ((a, b)) && colliders.Contains (a) && colliders.Contains (b)) {
					both (a, b, "OnTriggerExit2D");
				}
			}
			touching = now;
		}

		private static void both (Collider2D a, Collider2D b, string methodName) {
			a.SendMessage (methodName, b);
			b.SendMessage (methodName, a);
		}

		private static bool overlap (Collider2D a, Vector3 at, Collider2D b) {
			Vector3 from = a.transform.position;
			return Math.Abs (at.x - from.x) * 2 < a.size.x + b.size.x && Math.Abs (at.y - from.y) * 2 < a.size.y + b.size.y;
		}
	}

	public enum KeyCode { UpArrow, C }

	/// <summary>
	/// Keys are the host's words: left, right, up, down, c, or any other.
	/// </summary>
	public static class Input {
		internal static HashSet<string> held = new HashSet<string> (), last = new HashSet<string> ();

		public static bool anyKey { get { return held.Count > 0; } }

		public static float GetAxis (string axisName) {
			return axisName == "Horizontal" ? pressed ("right") - pressed ("left") : pressed ("up") - pressed ("down");
		}

		public static bool GetKeyDown (KeyCode key) {
			string name = key == KeyCode.C ? "c" : "up";
			return held.Contains (name) && !last.Contains (name);
		}

		private static int pressed (string name) {
			return held.Contains (name) ? 1 : 0;
		}
	}

	public class GUIContent {
		public string text;

		public GUIContent (string text) {
			this.text = text;
		}
	}

	public static class GUI {
		public static Color color;

		public static void DrawTexture (Rect position, Texture image) { Engine.gui.Add ("Texture " + image.name); }
		public static void Box (Rect position, string text) { Engine.gui.Add ("Box " + text); }
		public static void Label (Rect position, string text) { Engine.gui.Add ("Label " + text); }
		public static bool Button (Rect position, GUIContent content) { return Button (position, content.text); }

		public static float HorizontalScrollbar (Rect position, float value, float size, float leftValue, float rightValue) {
			Engine.gui.Add ("Scrollbar " + value + " size " + size);
			return value;
		}

		/// <summary>
		/// True in the frame that the host clicks the first button drawn with this text.
		/// </summary>
		public static bool Button (Rect position, string text) {
			Engine.gui.Add ("Button " + text + " " + color);
			if (text != Engine.click) {
				return false;
			}
			Engine.click = null;
			return true;
		}
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public static class Time {
		public static float deltaTime = 0.02f;
	}

	public static class Application {
		/// <summary>
		/// Puts the scene registered under that name in place of every object not kept, at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.level = name;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}
}
