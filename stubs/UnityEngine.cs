// Stand-in for the Unity engine: only the members the game calls, plus Engine, the frame loop
// that the host (example/) drives. Unity itself is not rebuilt; there is no renderer, physics or sound.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static string scene = "", next_scene;
		public static bool quit;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<(GameObject go, IEnumerator e)> routines = new List<(GameObject, IEnumerator)>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void Press(KeyCode key) { pressed.Add(key); }

		public static IEnumerable<T> Live<T>() { return objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToList(); }

		// One frame: a pending scene load, Start, Update, coroutines, then trigger contacts.
		public static void Step(float dt)
		{
			if (next_scene != null)
			{
				foreach (var o in objects.ToArray()) if (!o.Root().dont_destroy) Object.Destroy(o);
				scene = next_scene;
				next_scene = null;
				scenes[scene]();
			}
			keys = pressed;
			pressed = new HashSet<KeyCode>();
			Time.deltaTime = dt * Time.timeScale;
			var rs = routines.ToArray();
			var bs = Live<MonoBehaviour>();
			foreach (var b in bs) if (!b.started && b.enabled && b.gameObject.live) { b.started = true; Send(b, "Start"); }
			foreach (var b in bs) if (b.started && b.enabled && b.gameObject.live) Send(b, "Update");
			foreach (var r in rs)
			{
				// Coroutines end here only when their object is destroyed, unlike Unity, which
				// also stops them when the GameObject is deactivated.
				if (r.go.destroyed || (r.e.Current is WaitForSeconds w && (w.left -= Time.deltaTime) > 1e-4f)) continue;
				if (!Next(r.e)) routines.Remove(r);
			}
			routines.RemoveAll(r => r.go.destroyed);
			var cs = Live<BoxCollider2D>().Where(c => c.enabled).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					BoxCollider2D a = cs[i], b = cs[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					// Here any two enabled, overlapping box colliders get OnTriggerEnter2D, unlike
					// Unity, which also needs a trigger collider and a Rigidbody2D on one side.
					if (!a.gameObject.live || !b.gameObject.live || System.Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2 || System.Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
					if (!touching.Contains((a, b)))
					{
						foreach (var m in a.gameObject.components.ToArray()) Send(m, "OnTriggerEnter2D", b);
						foreach (var m in b.gameObject.components.ToArray()) Send(m, "OnTriggerEnter2D", a);
					}
					now.Add((a, b));
				}
			touching = now;
			keys.Clear();
		}

		internal static void Send(Component c, string name, params object[] args)
		{
			var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Console.WriteLine(e.InnerException); }
		}

		static bool Next(IEnumerator e)
		{
			try { return e.MoveNext(); }
			catch (System.Exception x) { System.Console.WriteLine(x); return false; }
		}

		internal static void StartCoroutine(GameObject go, IEnumerator e)
		{
			if (Next(e)) routines.Add((go, e));
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only the object's own components are copied here, unlike Unity, which also clones the
		/// child objects.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
			var map = new Dictionary<object, object> { [original] = copy };
			copy.components.Clear();
			foreach (var c in original.components) copy.components.Add((Component)(map[c] = c.Clone()));
			foreach (var c in copy.components)
				for (var t = c.GetType(); t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
			copy.transform = (Transform)map[original.transform];
			copy.transform.position = position;
			copy.transform.parent = null;
			foreach (var c in copy.components) copy.Wake(c);
			return copy;
		}

		/// <summary>
		/// Destroy acts at once here and takes only GameObjects, unlike Unity, which can remove a
		/// passed component alone and destroys after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			var go = (GameObject)obj;
			if (t > 0) { Engine.StartCoroutine(go, DestroyLater(go, t)); return; }
			foreach (var o in Engine.objects.Where(o => o.Under(go)).ToList()) { o.destroyed = true; Engine.objects.Remove(o); }
		}

		static IEnumerator DestroyLater(GameObject go, float t)
		{
			yield return new WaitForSeconds(t);
			Destroy(go);
		}

		public static void DontDestroyOnLoad(GameObject target) { target.dont_destroy = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		// A prefab is a template for Instantiate: never live, no messages.
		public bool prefab, dont_destroy, destroyed;
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool live { get { return !prefab && !destroyed && activeInHierarchy; } }

		internal GameObject Root() { return transform.parent == null ? this : transform.parent.gameObject.Root(); }
		internal bool Under(GameObject root) { return this == root || (transform.parent != null && transform.parent.gameObject.Under(root)); }

		/// <summary>
		/// No OnDisable is sent when an object is deactivated here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = live;
			activeSelf = value;
			if (!was && live)
				foreach (var o in Engine.objects.Where(o => o.live && o.Under(this)).ToList())
					foreach (var b in o.components.OfType<Behaviour>().Where(b => b.enabled).ToList()) Engine.Send(b, "OnEnable");
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Wake(c);
			return c;
		}

		internal void Wake(Component c)
		{
			if (prefab) return;
			// Awake is sent here even to an inactive object, unlike Unity, which waits until the
			// object becomes active.
			Engine.Send(c, "Awake");
			if (live && (c as Behaviour)?.enabled != false) Engine.Send(c, "OnEnable");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(gameObject, routine); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is kept per object and does not follow the parent, unlike Unity, where moving a
		/// parent moves its children.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		public void SetParent(Transform p) { parent = p; }
		public void Translate(Vector3 v) { position += v; }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	// No sound device: it prints what it would play.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { System.Console.WriteLine("music: " + clip?.name); }
		public void Stop() { System.Console.WriteLine("music: stop"); }
		public void PlayOneShot(AudioClip c) { System.Console.WriteLine("sound: " + c.name); }
	}

	public class WaitForSeconds
	{
		internal float left;
		public WaitForSeconds(float seconds) { left = seconds; }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 left { get { return new Vector2(-1, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Lerp(0, 1, t); }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0, 1); }
		public static int Min(int a, int b) { return System.Math.Min(a, b); }
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public enum KeyCode { C, D, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Random
	{
		static System.Random r = new System.Random();
		public static int Range(int min, int max) { return r.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { System.Console.WriteLine("Application.Quit"); Engine.quit = true; }
		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
	}

	// No art ships: every sprite is a blank placeholder named by its path.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	// Kept as key=value lines in one file, $PLAYERPREFS or ./playerprefs.txt.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, int> data;

		static Dictionary<string, int> Data
		{
			get
			{
				var p = System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
				if (p != path)
				{
					path = p;
					data = File.Exists(p) ? File.ReadAllLines(p).Select(l => l.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1])) : new Dictionary<string, int>();
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void Save() { var d = Data; File.WriteAllLines(path, d.Select(p => p.Key + "=" + p.Value)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		// Takes effect when the next frame begins.
		public static void LoadScene(string sceneName) { Engine.next_scene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = Engine.scene }; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
	public class Image : Component { public Sprite sprite; public float fillAmount = 1; }
	public class Button : Component { }
}
