// Stand-in for the Unity engine, which does not run here: a plain replacement with only the members
// that src/ and the start call, written from those callers. It is not Unity. Messages with no
// receiver, animator states and sounds are logged through EngineLoop.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T Instantiate<T> (T original) where T : Object {
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)(Object)original;
			GameObject copy = Clone(source);
			copy.name = source.name + "(Clone)";
			EngineLoop.Wake(copy);
			return component != null ? (T)(Object)copy.components[source.components.IndexOf(component)] : (T)(Object)copy;
		}

		static GameObject Clone (GameObject source) {
			GameObject copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copy.components.Clear();
			foreach (Component c in source.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				copy.components.Add(k);
			}
			copy.transform = (Transform)copy.components[0];
			copy.transform.parentField = null;
			copy.transform.children = new List<Transform>();
			foreach (Transform child in source.transform) Clone(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0f) {
			// The delay is counted as t times 60 frames and only a GameObject is accepted, so
			// passing a component throws InvalidCastException here; Unity's Destroy also removes a
			// single component and counts its delay in seconds.
			EngineLoop.doomed[(GameObject)obj] = (int)(t * 60);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool shown = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public bool activeSelf { get { return shown; } }
		public bool activeInHierarchy { get { return shown && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			shown = value;
			EngineLoop.Wake(this);
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			Transform t = c as Transform;
			if (t != null) {
				Transform old = transform;
				components[0] = transform = t;
				t.parent = old.parent;
				old.parent = null;
			} else {
				components.Add(c);
			}
			EngineLoop.Wake(this);
			return c;
		}

		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in components.ToArray()) received |= c is MonoBehaviour && EngineLoop.Call(c, methodName, value);
			}
			if (!received) EngineLoop.Log("SendMessage " + methodName + " has no receiver! (" + name + (value == null ? "" : ", " + value) + ")");
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool active { get { return gameObject.activeInHierarchy; } }

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentField; }
			set {
				if (parentField != null) parentField.children.Remove(this);
				parentField = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Transform root { get { return parentField == null ? this : parentField.root; } }
		public Vector3 eulerAngles {
			// Parent and local Euler angles are added component by component, where Unity composes
			// the rotations, so the two agree only in simple cases such as turns about one axis.
			get { return parentField == null ? localEulerAngles : parentField.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentField == null ? value : value - parentField.eulerAngles; }
		}

		/// <summary>
		/// Only direct children are matched, by exact name; Unity's Transform.Find also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform Find (string n) {
			foreach (Transform c in children) if (c.name == n) return c;
			return null;
		}
		public Transform FindChild (string n) {
			return Find(n);
		}
		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs(f); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Saved ints live only in memory for the run; Unity writes PlayerPrefs to persistent
		/// storage.
		/// </summary>
		static Dictionary<string, int> saved = new Dictionary<string, int>();

		public static int GetInt (string key) {
			int value;
			return saved.TryGetValue(key, out value) ? value : 0;
		}
		public static void SetInt (string key, int value) { saved[key] = value; }
		public static void DeleteAll () { saved.Clear(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static List<string> keys = new List<string>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetKeyDown (string name) { return keys.Contains(name); }
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				// Returns the first active object holding a Camera; Unity's Camera.main looks for
				// an enabled camera tagged MainCamera.
				foreach (GameObject go in EngineLoop.objects) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.activeInHierarchy) return c;
				}
				return null;
			}
		}
	}

	public class Sprite : Object {
	}

	public class Animator : Behaviour {
		public void Play (string stateName) { EngineLoop.Log(name + ": Animator plays " + stateName); }
	}

	public class AudioSource : Behaviour {
		public void Play () { EngineLoop.Log(name + ": AudioSource plays"); }
	}

	public static class Resources {
		public static Object Load (string path) { return Load<Object>(path); }

		public static T Load<T> (string path) where T : Object {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			// Only checks that a file with that name exists in a Resources folder beside the
			// program, returning an empty Sprite, or an empty GameObject for a .prefab, named
			// after the path; Unity returns the loaded asset itself.
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			Object asset = new Sprite();
			if (files[0].EndsWith(".prefab")) {
				asset = new GameObject(null);
				EngineLoop.objects.Remove((GameObject)asset);
			}
			asset.name = Path.GetFileName(path);
			return asset as T;
		}
	}

	/// <summary>
	/// What the start needs of the engine: load a scene, queue the next frame's input, step frames.
	/// </summary>
	public static class EngineLoop {
		public static TextWriter Out = Console.Out;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<GameObject, int> doomed = new Dictionary<GameObject, int>();
		static List<Touch> nextTouches = new List<Touch>();
		static List<string> nextKeys = new List<string>();
		static bool building;

		public static void Log (string line) { Out.WriteLine(line); }

		public static GameObject Find (string name) {
			foreach (GameObject go in objects) if (go.name == name) return go;
			return null;
		}

		/// <summary>
		/// Builds a scene, then wakes and starts what is active, as Unity does before the first frame.
		/// </summary>
		public static void Load (Action build) {
			objects.Clear();
			doomed.Clear();
			building = true;
			build();
			building = false;
			foreach (GameObject go in objects.ToArray()) Wake(go);
			StartAll();
			EndFrame();
		}

		public static void AddTouch (Touch touch) { nextTouches.Add(touch); }
		public static void AddKey (string key) { nextKeys.Add(key); }

		public static void Frame () {
			Input.touches = nextTouches;
			Input.keys = nextKeys;
			nextTouches = new List<Touch>();
			nextKeys = new List<string>();
			StartAll();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", null);
			}
			EndFrame();
			Input.touches = new List<Touch>();
			Input.keys = new List<string>();
		}

		internal static void Wake (GameObject go) {
			if (building || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) {
					b.awoken = true;
					Call(b, "Awake", null);
				}
			}
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}

		/// <summary>
		/// Calls a method of that name, public or not, passing value where it takes one parameter.
		/// An exception is logged, as Unity logs it, and play goes on.
		/// </summary>
		internal static bool Call (Component target, string method, object value) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				ParameterInfo[] ps = m.GetParameters();
				Type type = ps.Length == 0 ? null : ps[0].ParameterType;
				m.Invoke(target, type == null ? null : new object[] { value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture) });
			} catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				Log(e.GetType().Name + ": " + e.Message);
			}
			return true;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		static void StartAll () {
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
		}

		static void EndFrame () {
			foreach (GameObject go in new List<GameObject>(doomed.Keys)) {
				if (--doomed[go] > 0) continue;
				doomed.Remove(go);
				go.transform.parent = null;
				Forget(go);
			}
		}

		static void Forget (GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform) Forget(child.gameObject);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
	}
}

namespace UnityEngine.SceneManagement {
}
