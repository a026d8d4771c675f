// Stand-in for the Unity engine, run plainly on .NET: what a player would see or hear is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only a component can be passed here, and it is removed at once; Unity's Destroy also
		/// takes whole GameObjects and defers removal to the end of the frame.
		/// </summary>
		public static void Destroy (Object o) => ((Component)o).gameObject.components.Remove((Component)o);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get => on;
			set { if(on != value && gameObject.activeSelf) Engine.Send(this, value ? "OnEnable" : "OnDisable"); on = value; }
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) => Console.WriteLine(message);
		public void Invoke (string method, float time) => InvokeRepeating(method, time, -1);
		public void InvokeRepeating (string method, float time, float rate) => Engine.calls.Add(new Engine.Call { b = this, method = method, left = time, rate = rate });
		public void SendMessageUpwards (string method, SendMessageOptions options) {
			for(Transform t = transform; t != null; t = t.parent) Engine.SendAll(t.gameObject, method);
		}
	}
	public enum SendMessageOptions { DontRequireReceiver }

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// A plain writable field, unlike Unity's read-only activeSelf; writing it directly sends
		/// no message and prints nothing.
		/// </summary>
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}
		/// <summary>
		/// Only prints and stores the flag; unlike Unity, no OnEnable or OnDisable reaches the
		/// object's scripts.
		/// </summary>
		public void SetActive (bool value) {
			if(value != activeSelf) Console.WriteLine(name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}
		/// <summary>
		/// Sends OnEnable to an active object's new component, but never Awake, which Unity calls
		/// first.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if(activeSelf) Engine.Send(c, "OnEnable");
			return c;
		}
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only the object's own flag counts here, whereas Unity also skips objects whose parents
		/// are inactive.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.Find(o => o.name == name && o.activeSelf);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find(o => o.tag == tag && o.activeSelf);
	}

	public class Transform : Component {
		public Vector3 position, forward = Vector3.forward;
		Transform up;
		List<Transform> children = new List<Transform>();
		public Transform parent {
			get => up;
			// Unlike Unity, setting a new parent does not remove the transform from its old
			// parent's children.
			set { up = value; value?.children.Add(this); }
		}
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public void LookAt (Transform target) => forward = (target.position - position).normalized;
		// The scripts move only along the facing (z).
		public void Translate (Vector3 translation, Space relativeTo) => position = position - forward * -translation.z;
	}
	public enum Space { Self }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public class Animator : Behaviour {
		Dictionary<string, float> values = new Dictionary<string, float>();
		// The animator controller's rules, run every frame.
		public Action<Animator> controller;
		public float GetFloat (string name) => values.GetValueOrDefault(name);
		public void SetFloat (string name, float value) => values[name] = value;
		public bool GetBool (string name) => GetFloat(name) != 0;
		public void SetBool (string name, bool value) => SetFloat(name, value ? 1 : 0);
		public void SetTrigger (string name) => SetBool(name, true);
	}

	public class AudioClip : Object {}
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) => Console.WriteLine("sound " + clip.name);
	}
	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}
	public class Collider : Behaviour {}
	public class BoxCollider : Collider {}
	public class Rigidbody : Component {}
	public class Camera : Behaviour {
		public float fieldOfView;
	}
	public static class Time {
		public static float deltaTime, timeScale = 1;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key) => ints.GetValueOrDefault(key);
		public static void SetInt (string key, int value) { ints[key] = value; Console.WriteLine(key + " = " + value); }
		public static void DeleteAll () => ints.Clear();
	}

	public static class Resources {
		public static Object Load (string path) => System.IO.File.Exists(AppContext.BaseDirectory + "Resources/" + path + ".wav") ? new AudioClip { name = path } : null;
	}

	public static class Application {
		public static bool hasQuit;
		public static void LoadLevel (string name) => Engine.next = name;
		public static void OpenURL (string url) => Console.WriteLine("open " + url);
		public static void Quit () { Console.WriteLine("quit"); hasQuit = true; }
	}
	public static class Screen {
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public enum ScreenOrientation { Portrait, AutoRotation }
	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains(key);
	}
	public enum KeyCode { Escape }

	public static class Engine {
		public static Action<string> build;
		public static string next;
		public static List<GameObject> objects = new List<GameObject>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal class Call { public MonoBehaviour b; public string method; public float left, rate; }
		internal static List<Call> calls = new List<Call>();
		static HashSet<(Collider, Collider)> touching = new();

		static List<T> Live<T> () where T : Behaviour => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();

		internal static void Send (Component c, string method, params object[] args) {
			if(c is MonoBehaviour) c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
		}
		public static void SendAll (GameObject o, string method, params object[] args) {
			foreach(Component c in o.components.ToList()) Send(c, method, args);
		}

		public static void Frame (float dt) {
			Time.deltaTime = dt * Time.timeScale;
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "Update");
			foreach(Animator a in Live<Animator>()) a.controller(a);
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "OnAnimatorMove");
			List<Collider> cs = Live<Collider>();
			// Contact here means centres less than 0.5 apart; no collider size, trigger flag or
			// Rigidbody is involved as in Unity, and only OnTriggerEnter is sent.
			foreach(Collider a in cs) foreach(Collider b in cs)
				if(a == b || (a.transform.position - b.transform.position).magnitude >= 0.5f) touching.Remove((a, b));
				else if(touching.Add((a, b))) SendAll(a.gameObject, "OnTriggerEnter", b);
			foreach(Call c in calls.ToList())
				if((c.left -= Time.deltaTime) <= 0.0001f) {
					if(c.rate < 0) calls.Remove(c); else c.left += c.rate;
					Send(c.b, c.method);
				}
			keys.Clear();
			if(next == null) return;
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "OnDisable");
			objects.Clear(); calls.Clear(); touching.Clear();
			Console.WriteLine("level " + next + " loaded");
			build(next);
			next = null;
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "Start");
		}
	}
}
