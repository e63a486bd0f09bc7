// Stand-in for the Unity engine, which these machines lack. It is not Unity: it holds only the parts of
// the UnityEngine, UnityEngine.UI, UnityEngine.Events and UnityEngine.SceneManagement API that the
// scripts in src/ and the example host call, and a plain frame loop (Awake, Start, Update, Invoke,
// Destroy, SendMessage and scene loads). There is no rendering, physics, audio or input: the example
// host sends those events itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;

namespace UnityEngine {
	/// <summary>
	/// The host's side of the stand-in: the objects of the scene, the frame loop and scene loads.
	/// </summary>
	public static class Engine {
		internal class Invocation { public MonoBehaviour target; public string method; public double due; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static double time;
		internal static string scene, nextScene;
		static Thread mainThread;
		/// <summary>How each scene is built, by its name.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		/// <summary>Where Debug.Log and Debug.LogError lines go.</summary>
		public static Action<string> log = Console.WriteLine;

		/// <summary>
		/// One frame of the given real seconds: the Starts that are due (also of behaviours that a Start
		/// turns on), the Updates, the Invokes that are due, then the destroys and the scene load.
		/// </summary>
		public static void Frame (float seconds) {
			mainThread = Thread.CurrentThread;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			for (bool any = true; any;) {
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray ())
					if (!b.started && b.Runs) {
						b.started = any = true;
						b.Call ("Start");
					}
			}
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.started && b.Runs)
					b.Call ("Update");
			foreach (Invocation i in invokes.Where (i => i.due <= time).OrderBy (i => i.due).ToList ())
				if (invokes.Remove (i))
					i.target.Call (i.method);
			foreach (GameObject o in doomed.ToArray ())
				Remove (o);
			doomed.Clear ();
			if (nextScene != null)
				Load (nextScene);
		}

		/// <summary>Destroys every object of the scene and builds the named scene anew.</summary>
		public static void Load (string name) {
			mainThread = Thread.CurrentThread;
			foreach (GameObject o in objects.ToArray ())
				Remove (o);
			nextScene = null;
			scene = name;
			scenes [name] ();
		}

		/// <summary>As in Unity, the engine's API works only on the thread that runs the frames.</summary>
		internal static void MainThreadOnly (string member) {
			if (mainThread != null && Thread.CurrentThread != mainThread)
				throw new InvalidOperationException (member + " can only be called from the main thread.");
		}

		static void Remove (GameObject o) {
			o.transform.parent = null;
			while (o.transform.childCount > 0)
				Remove (o.transform.GetChild (0).gameObject);
			if (!objects.Remove (o))
				return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ()) {
				behaviours.Remove (b);
				invokes.RemoveAll (i => i.target == b);
				b.Call ("OnDestroy");
			}
		}
	}

	public class Object {
		public string name;

		public static void Destroy (Object obj) {
			Engine.doomed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			Engine.MainThreadOnly ("SetActive");
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				Engine.behaviours.Add (behaviour);
				behaviour.Call ("Awake");
			}
			return component;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : class {
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		/// <summary>Calls the named method, private ones too, on each behaviour of the object.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Call (methodName, value);
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class {
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal bool Runs { get { return enabled && gameObject.activeInHierarchy; } }

		/// <summary>Calls the named method once, after that many seconds of scaled time.</summary>
		public void Invoke (string methodName, float time) {
			Engine.MainThreadOnly ("Invoke");
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Engine.time + time });
		}

		internal void Call (string methodName, object value = null) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { value }, null);
		}
	}

	public class Transform : Component {
		public Vector3 localEulerAngles;
		Vector3 place;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		/// <summary>Where the object is in the world; its children move with it.</summary>
		public Vector3 position {
			get { return place; }
			set {
				foreach (Transform child in children)
					child.position += value - place;
				place = value;
			}
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>Moves along the object's own axes: turned by z, then x, then y, as Unity does.</summary>
		public void Translate (Vector3 translation) {
			double x = Math.PI / 180 * localEulerAngles.x, y = Math.PI / 180 * localEulerAngles.y, z = Math.PI / 180 * localEulerAngles.z;
			Vector3 v = translation;
			Vector3 a = new Vector3 ((float)(v.x * Math.Cos (z) - v.y * Math.Sin (z)), (float)(v.x * Math.Sin (z) + v.y * Math.Cos (z)), v.z);
			Vector3 b = new Vector3 (a.x, (float)(a.y * Math.Cos (x) - a.z * Math.Sin (x)), (float)(a.y * Math.Sin (x) + a.z * Math.Cos (x)));
			position += new Vector3 ((float)(b.x * Math.Cos (y) + b.z * Math.Sin (y)), b.y, (float)(b.z * Math.Cos (y) - b.x * Math.Sin (y)));
		}

		/// <summary>Turns the object so that its forward axis points at the point.</summary>
		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			double level = Math.Sqrt (d.x * d.x + d.z * d.z);
			localEulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, level) * 180 / Math.PI), (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	/// <summary>A rotation, kept as its Euler angles.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>Stored values, kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			Engine.MainThreadOnly ("GetInt");
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "") {
			Engine.MainThreadOnly ("GetString");
			object value;
			return prefs.TryGetValue (key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Engine.MainThreadOnly ("SetInt");
			prefs [key] = value;
		}

		public static void SetString (string key, string value) {
			Engine.MainThreadOnly ("SetString");
			prefs [key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.log (message.ToString ());
		}

		public static void LogError (object message) {
			Engine.log (message.ToString ());
		}
	}

	public class AudioSource : Behaviour { }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class ParticleSystem : Component { }
	public class Sprite : Object { }

	public class Animator : Behaviour {
		/// <summary>The state that was played last.</summary>
		public string state;

		public void Play (string stateName) {
			state = stateName;
		}
	}

	public class Collision {
		public readonly GameObject gameObject;

		public Collision (GameObject other) {
			gameObject = other;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			calls.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction call in calls)
				call ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0, 1); }
		}
	}

	public class Toggle : Behaviour { public bool isOn; }

	public class Slider : Behaviour {
		float current;

		public float value {
			get { return current; }
			set { current = Math.Clamp (value, 0, 1); }
		}
	}

	public class Button : Behaviour {
		public readonly UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }

	public static class SceneManager {
		/// <summary>The scene is built anew at the end of the frame.</summary>
		public static void LoadScene (string sceneName) {
			Engine.nextScene = sceneName;
		}

		public static Scene GetActiveScene () {
			return new Scene { name = Engine.scene };
		}
	}
}
