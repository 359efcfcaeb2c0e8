// Stand-in for the Unity engine: only what the game's scripts call, and Engine, the frame loop that a host
// drives in place of Unity's player. Nothing is drawn or heard: every collider is a unit box, boxes meet in
// x and y, and sounds, stars, addresses opened and scene loads are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only a GameObject is accepted here and any other Object throws on the cast, whereas
		/// Unity also takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((GameObject)target);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes in this stub; Unity also sends OnEnable or OnDisable to the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Itself first, then its active children, as in Unity.
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	// Enumerating a Transform yields its direct children.
	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		/// <summary>
		/// This stub keeps localPosition and leaves the child listed under its old parent, and a
		/// null parent throws. Unity by default keeps the world position, moves the child out of
		/// the old parent's list and accepts null to detach.
		/// </summary>
		public void SetParent(Transform newParent) {
			parent = newParent;
			newParent.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : Component {
		public void Play() => Console.WriteLine($"stars at {transform.position}");
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		bool playing;

		public void Play() {
			playing = true;
			Console.WriteLine($"sound: {clip.name} plays");
		}

		public void Pause() {
			if (playing) Console.WriteLine($"sound: {clip.name} paused");
			playing = false;
		}

		public void PlayOneShot(AudioClip shot) => Console.WriteLine($"sound: {shot.name}");
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		/// <summary>
		/// Unity's text also shows z; this stub prints only x and y.
		/// </summary>
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	// No browser or store here: an address opened is printed. The host sets identifier.
	public static class Application {
		public static string identifier;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	// An orthographic camera over a 1280 x 720 screen, 100 pixels a unit, centred on the origin.
	public class Camera {
		public static readonly Camera main = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 640) / 100, (p.y - 360) / 100, 0);
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + 640, p.y * 100 + 360, 0);
	}

	// Screen pixels, set by the host.
	public static class Input {
		public static Vector3 mousePosition;
	}

	// The frame loop. Each frame of 0.02 s, in Unity's order: Start, trigger messages, mouse messages, coroutines.
	public static class Engine {
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool mouseHeld;
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject pressed;
		static bool wasHeld;
		static float time;

		public static void Run(float seconds) {
			for (float t = step / 2; t < seconds; t += step) Step();
		}

		public static void Step() {
			time += step;
			foreach (var script in Active<MonoBehaviour>().ToList()) Start(script);

			var boxes = Boxes().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Meet(boxes[i], boxes[j].transform.position, 1)) now.Add((boxes[i], boxes[j]));
			foreach (var pair in touching.Except(now)) Touch(pair, "OnTriggerExit");
			foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			touching = now;

			if (mouseHeld && !wasHeld) {
				var point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				pressed = Boxes().Where(b => Meet(b, point, 0.5f)).OrderBy(b => b.transform.position.z).FirstOrDefault()?.gameObject;
				Send(pressed, "OnMouseDown");
			}
			else if (mouseHeld) Send(pressed, "OnMouseDrag");
			else if (wasHeld) Send(pressed, "OnMouseUp");
			wasHeld = mouseHeld;

			// A coroutine stops when its object goes inactive.
			foreach (var r in routines.ToList())
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (time >= r.wake - step / 2 && routines.Remove(r)) Resume(r.owner, r.routine);
		}

		// Drops the loaded scene's objects, keeps those marked to keep, and builds the named scene.
		internal static void Load(string scene) {
			objects.RemoveAll(o => !kept.Contains(o));
			routines.RemoveAll(r => !kept.Contains(r.owner.gameObject));
			touching.Clear();
			Console.WriteLine("scene: " + scene);
			scenes[scene]();
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much game time.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? step)));
		}

		static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

		static IEnumerable<Collider> Boxes() => Active<Collider>().Where(c => c.enabled);

		static bool Meet(Collider box, Vector3 point, float reach) =>
			Math.Abs(box.transform.position.x - point.x) < reach && Math.Abs(box.transform.position.y - point.y) < reach;

		// Both ways, and only while both objects are active.
		static void Touch((Collider a, Collider b) pair, string message) {
			if (!pair.a.gameObject.activeInHierarchy || !pair.b.gameObject.activeInHierarchy) return;
			Send(pair.a.gameObject, message, pair.b);
			Send(pair.b.gameObject, message, pair.a);
		}

		// A message goes by name to every script on an active object, public or private, after its Start.
		static void Send(GameObject target, string message, params object[] args) {
			if (target == null || !target.activeInHierarchy) return;
			foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) {
				Start(script);
				Call(script, message, args);
			}
		}

		static void Start(MonoBehaviour script) {
			if (script.started) return;
			script.started = true;
			Call(script, "Start");
		}

		static void Call(MonoBehaviour script, string message, params object[] args) =>
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite overrideSprite;
	}

	public class Button : Component {
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;
		public void AddListener(Action call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}

	public class UnityEvent<T> {
		Action<T> calls;
		public void AddListener(Action<T> call) => calls += call;
		public void Invoke(T arg) => calls?.Invoke(arg);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// This stub builds the scene at once, within the call, while Unity loads it in the next
		/// frame.
		/// </summary>
		public static void LoadScene(string sceneName) => Engine.Load(sceneName);
	}
}
