// Stand-in for the Unity engine, not Unity's code: the frame loop, time, keys and screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Not Unity API: the host's frame driver, for the start and the tests.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(MonoBehaviour target, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
		static double _now;

		/// <summary>
		/// One frame: Starts, Updates, trigger overlaps, due Invokes, then the frame's Destroys.
		/// </summary>
		public static void RunFrame(float seconds) {
			FlushDestroys();
			Time.deltaTime = seconds;
			_now += seconds;
			Input.NextFrame();
			foreach (var behaviour in Live().Where(b => !b.started)) {
				if (behaviour.live) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (var behaviour in Live().Where(b => b.started)) {
				if (behaviour.live) {
					behaviour.Call("Update");
				}
			}
			// Triggers are checked after Update here, whereas in Unity trigger messages come from
			// the physics step, before Update.
			Triggers();
			foreach (var invoke in Invokes.Where(i => i.due <= _now + 1e-6).ToList()) {
				Invokes.Remove(invoke);
				if (!invoke.target.destroyed) {
					invoke.target.Call(invoke.method);
				}
			}
			FlushDestroys();
		}

		/// <summary>
		/// The key is down during the next frame only.
		/// </summary>
		public static void PressKey(KeyCode key) {
			Input.pressed.Add(key);
		}

		/// <summary>
		/// Empties the scene: every root object is destroyed.
		/// </summary>
		public static void Clear() {
			destroyQueue.AddRange(objects.Where(o => o.transform.parent == null));
			FlushDestroys();
			Invokes.Clear();
			_touching.Clear();
		}

		internal static void Schedule(MonoBehaviour target, string method, float seconds) {
			Invokes.Add((target, method, _now + seconds));
		}

		internal static IEnumerable<GameObject> Tree(GameObject root) {
			return new[] { root }.Concat(root.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
		}

		internal static void Refresh(GameObject root) {
			foreach (var behaviour in Tree(root).SelectMany(o => o.components.OfType<Behaviour>()).ToList()) {
				behaviour.Refresh();
			}
		}

		internal static void Send(GameObject target, string method, params object[] args) {
			foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray()) {
				behaviour.Call(method, args);
			}
		}

		static Behaviour[] Live() {
			return objects.SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.live).ToArray();
		}

		/// <summary>
		/// Each pair of active colliders that begins to overlap gets OnTriggerEnter sent to both objects.
		/// </summary>
		static void Triggers() {
			// Unlike Unity, no Rigidbody is needed, and neither OnTriggerStay nor OnTriggerExit is
			// ever sent.
			var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					var pair = (colliders[i], colliders[j]);
					if (!colliders[i].Overlaps(colliders[j])) {
						continue;
					}
					touching.Add(pair);
					if (!_touching.Contains(pair)) {
						Send(colliders[i].gameObject, "OnTriggerEnter", colliders[j]);
						Send(colliders[j].gameObject, "OnTriggerEnter", colliders[i]);
					}
				}
			}
			_touching = touching;
		}

		static void FlushDestroys() {
			var queue = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (var obj in queue.Where(o => !o.destroyed)) {
				if (obj is GameObject gameObject) {
					gameObject.transform.Attach(null);
					Remove(gameObject);
				} else if (obj is Component component) {
					component.gameObject.components.Remove(component);
					component.destroyed = true;
				} else {
					obj.destroyed = true;
				}
			}
		}

		static void Remove(GameObject gameObject) {
			foreach (var child in Tree(gameObject).ToList()) {
				child.destroyed = true;
				objects.Remove(child);
				foreach (var component in child.components) {
					component.destroyed = true;
					// Only OnDestroy is sent here; Unity sends OnDisable to enabled behaviours
					// first.
					if (component is MonoBehaviour behaviour && behaviour.awake) {
						behaviour.Call("OnDestroy");
					}
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> _down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return _down.Contains(key);
		}

		internal static void NextFrame() {
			_down = pressed;
			pressed = new HashSet<KeyCode>();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		/// <summary>
		/// The fullscreen flag is ignored here.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>
	/// Only these keys exist, numbered from 0 in this order, unlike the values of Unity's KeyCode.
	/// </summary>
	public enum KeyCode
	{
		None,
		Return,
		Space,
		A, D, Q, S, W, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
	}
}
