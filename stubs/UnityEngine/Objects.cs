// Stands in for the Unity engine: objects, their components and the messages between them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies a GameObject with its components and their fields; the copy is live at once.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original, copy = new GameObject (from.name);
			copy.tag = from.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in from.components.Skip (1)) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			return copy;
		}

		/// <summary>
		/// Takes the GameObject away at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.destroyed.Add (obj as GameObject);
		}

		public static void DontDestroyOnLoad (Object target) {
			Engine.kept.Add (target is Component component ? component.gameObject : (GameObject)target);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public readonly List<Component> components = new List<Component> ();

		/// <summary>
		/// A new object is live in the current scene.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.objects.Find (o => o.tag == tag);
		}

		/// <summary>
		/// Calls the method of that name, public or private, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.call (behaviour, methodName, value);
			}
		}

		internal void broadcast (string methodName, object value) {
			SendMessage (methodName, value);
			foreach (GameObject child in Engine.objects.Where (o => o.transform.parent == transform).ToList ()) {
				child.broadcast (methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}

		public void SendMessageUpwards (string methodName, object value = null) {
			for (Transform t = transform; t != null; t = t.parent) {
				t.gameObject.SendMessage (methodName, value);
			}
		}

		public void BroadcastMessage (string methodName, object value = null) {
			gameObject.broadcast (methodName, value);
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		private Quaternion _rotation;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return _rotation; }
			set { _rotation.eulerAngles = new Vector3 (wrap (value.eulerAngles.x), wrap (value.eulerAngles.y), wrap (value.eulerAngles.z)); }
		}

		public Vector3 eulerAngles {
			get { return _rotation.eulerAngles; }
			set { rotation = new Quaternion { eulerAngles = value }; }
		}

		/// <summary>
		/// The local y axis, turned by z, then x, then y.
		/// </summary>
		public Vector3 up {
			get {
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180, z = eulerAngles.z * Math.PI / 180;
				return new Vector3 ((float)(Math.Cos (z) * Math.Sin (x) * Math.Sin (y) - Math.Sin (z) * Math.Cos (y)), (float)(Math.Cos (z) * Math.Cos (x)), (float)(Math.Sin (z) * Math.Sin (y) + Math.Cos (z) * Math.Sin (x) * Math.Cos (y)));
			}
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles += eulers;
		}

		private static float wrap (float degrees) {
			return (degrees % 360 + 360) % 360;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Camera : Behaviour {
	}

	/// <summary>
	/// A box of size around its object's x and y.
	/// </summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new Vector2 (1, 1);
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		internal Vector2 force;

		public void AddForce (Vector2 force) {
			this.force.x += force.x;
			this.force.y += force.y;
		}
	}

	public struct Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material { color = Color.white };
	}

	public class Texture : Object {
	}

	public static class Resources {
		/// <summary>
		/// Gives the prefab registered under that name, which is not itself live.
		/// </summary>
		public static Object Load (string path) {
			GameObject prefab;
			Engine.prefabs.TryGetValue (path, out prefab);
			return prefab;
		}
	}
}
